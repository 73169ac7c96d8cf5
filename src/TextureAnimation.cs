/*
 * Plays a list of textures on a RawImage as a coroutine, loading each image while the one before
 * it is still showing. AnimationUIImage starts a load for each path, then counts frames until the
 * next display slot and copies whatever setTexture has stored in textureData into the image.
 * isPlaying stays true while the coroutine runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextureAnimation : OHBehaviour {

    public Texture2D textureData;
    public bool isPlaying = false;

	void Start () {
		
	}

	void Update () {
		
	}

    /// <summary>
    /// リストに登録されているUIテクスチャー変更アニメーション
    /// </summary>
    public IEnumerator AnimationUIImage(string[] pathList, int flameSpan, RawImage imageRender, int callbackFrame = -1, Action callback = null) {

        this.isPlaying = true;

        int frame = 0;

        // Handed to each load so the loaded texture lands in textureData.
        System.Action<Texture2D> callbackTexture = setTexture;

        Coroutine loadSprite = null;
        for (int i = 0; i < pathList.Length; i++) {

            // Cleared before each load, so a null at display time means this image has not arrived
            // yet.
            this.textureData = null;

            if (frame == 0) {

                // The first image blocks until its load has finished, so playback starts with it
                // when it can be loaded.
                if (this.textureData == null) {

                    loadSprite = StartCoroutine(GetTextureAsync(pathList[i], callbackTexture));

                    yield return loadSprite;

                }

            } else {

                // Stops the previous image's load before starting this one.
                if (loadSprite != null) {

                    StopCoroutine(loadSprite);

                }

                loadSprite = StartCoroutine(GetTextureAsync(pathList[i], callbackTexture));

            }

            Debug.Log((i + 1) + "枚目読込");

            while(true) {

                frame++;

                // The default callbackFrame of -1 never fires, since frame is at least 1 here.
                if (callbackFrame == frame && callback != null) {

                    callback();

                }

                // frame keeps counting across images, so with flameSpan 3 the images change at
                // counter values 1, 3, 6, 9.
                if (frame == 1 || frame % flameSpan == 0) {

                    if (this.textureData == null) {

                        Debug.Log("<color=red>" + (i + 1) + "枚目は読込が間に合いませんでした</color>");

                    }

                    Debug.Log(frame + "フレーム目");

                    // A late image leaves the image before it showing.
                    if (this.textureData != null) {

                        imageRender.texture = this.textureData;

                    }

                    Resources.UnloadUnusedAssets();

                    break;

                } else {

                    yield return null;

                }

            }

        }

        Resources.UnloadUnusedAssets();

        this.isPlaying = false;

    }

    private void setTexture(Texture2D setTexture) {

        this.textureData = setTexture;

    }

}
