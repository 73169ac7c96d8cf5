/*
 * Writes tiny image files into the game's data folder, then checks three things: icons and sprites
 * take their size from the file header, item names come from the master data, and TextureAnimation
 * shows each image on the game frame it falls on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArtTests : GameTest
{
    /// <summary>
    /// Writes 24 bytes: the PNG signature, the IHDR chunk's length and type, then width and height
    /// at bytes 16 and 20. That is exactly what the stub's LoadImage needs to report a size.
    /// </summary>
    private static string Image(string name, int width, int height)
    {
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 };
        byte[] size = BitConverter.GetBytes(width).Reverse().Concat(BitConverter.GetBytes(height).Reverse()).ToArray();
        Directory.CreateDirectory(Path.GetDirectoryName(GameManager.datapath + name));
        File.WriteAllBytes(GameManager.datapath + name, png.Concat(size).ToArray());
        return name;
    }

    [Fact]
    public void IconsAndNamesComeFromImageFilesAndMasters()
    {
        StartNew();
        // This is the file GetDataIcon reads for kind 2 and id 1, so its 48 by 32 size comes back
        // as the sprite's rect.
        Image("image/icon/item/ic04000099000.png", 48, 32);
        Sprite icon = GameManager.GetDataIcon(2, 1);
        Assert.Equal(48, icon.rect.width);
        Assert.Equal(32, icon.rect.height);
        Assert.Null(GameManager.GetDataIcon(1, 1));
        Assert.Null(GameManager.GetDataIcon(6, 1));
        // Three bytes are too short for a PNG and don't begin with 0xFF 0xD8, so the image doesn't
        // load and GetSprite gives null.
        File.WriteAllBytes(GameManager.datapath + "image/bad.png", new byte[] { 1, 2, 3 });
        Assert.Null(GameManager.GetSprite("image/bad.png"));
        // After 0xFF 0xD8 comes an SOF0 segment (0xFF 0xC0) of length 17 and precision 8. Its
        // height is 0x0014 = 20 at bytes 7 and 8, and its width is 0x001E = 30 at bytes 9 and 10.
        File.WriteAllBytes(GameManager.datapath + "image/photo.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, 20, 0, 30, 3, 0, 0, 0, 0 });
        Assert.Equal(30, GameManager.GetSprite("image/photo.jpg").rect.width);
        Assert.Equal("回復薬", GameManager.getDataName(2, 1));
        Assert.Equal("強化石", GameManager.getDataName(3, 1));
        Assert.Equal("力の指輪", GameManager.getDataName(6, 1));
        Assert.Equal("ゴールド", GameManager.getDataName(7, 0));
    }

    [Fact]
    public void AnimationShowsEachImageOnItsFrameAndKeepsThePreviousForALateOne()
    {
        StartNew();
        string[] paths = { Image("anim/1.png", 1, 1), Image("anim/2.png", 2, 2), Image("anim/3.png", 3, 3) };
        // Frames 1, 3 and 6 of the animation fall on the first, second and fourth frame of the game.
        Assert.Equal(new[] { 1, 2, 2, 3 }, Animate(paths));
        paths[1] = "anim/missing.png";
        Assert.Equal(new[] { 1, 1, 1, 3 }, Animate(paths));
    }

    /// <summary>
    /// Steps four game frames and records the RawImage's texture width after each. The test images
    /// are 1, 2 and 3 pixels wide, so each width tells which image was shown.
    /// </summary>
    private static int[] Animate(string[] paths)
    {
        GameObject go = new GameObject("Animation", typeof(TextureAnimation), typeof(RawImage));
        TextureAnimation animation = go.GetComponent<TextureAnimation>();
        int called = 0;
        animation.StartCoroutine(animation.AnimationUIImage(paths, 3, go.GetComponent<RawImage>(), 4, () => called = Engine.frameCount));
        int start = Engine.frameCount;
        int[] widths = new int[4];
        for (int i = 0; i < widths.Length; i++)
        {
            Assert.True(animation.isPlaying);
            Engine.Step();
            widths[i] = go.GetComponent<RawImage>().texture.width;
        }
        Assert.False(animation.isPlaying);
        // The end callback stores the frame count, so it must have run two frames after the start.
        Assert.Equal(start + 2, called);
        return widths;
    }
}
