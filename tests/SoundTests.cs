/*
 * Exercises the GameManager sound layer in a freshly started game: looping background music that
 * fades into the next track, voice playback with start and completion listeners, and sound effects
 * with a cap on players. Tests advance time with Frames and check the AudioSource under each
 * MediaPlayer.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    /// <summary>
    /// Clip, loop and isPlaying live on the AudioSource, while volume is read from the MediaPlayer
    /// itself.
    /// </summary>
    private static AudioSource Source(MediaPlayer mp)
    {
        return mp.GetComponent<AudioSource>();
    }

    [Fact]
    public void BgmLoopsThenFadesStepByStepToTheNextAndStops()
    {
        StartNew();
        MediaPlayer bgm = GameManager.mpBgm;
        Assert.True(Source(bgm).isPlaying && Source(bgm).loop);
        Assert.Equal("bgm01", Source(bgm).clip.name);
        GameManager.BGM_Volume = 50;
        Assert.Equal(50, GameManager.BGM_Volume);
        GameManager.playBgm("bgm03");
        float volume = bgm.volume;
        // Seven frames in, the old track is partway through its fade: quieter than before, but not
        // yet silent.
        Frames(7);
        Assert.True(bgm.volume < volume && bgm.volume > 0);
        // After the fade the new track plays at volume_bgm scaled from 0–100 to 0–1.
        Frames(120);
        Assert.Equal("bgm03", GameManager.mNowBgm);
        Assert.Equal("bgm03", Source(bgm).clip.name);
        Assert.Equal(GameManager.volume_bgm / 100f, bgm.volume);
        // An empty name stops the music: the player is cleared, the old track's object is gone and
        // the volume setting is kept.
        GameManager.playBgm("");
        Frames(1);
        Assert.Null(GameManager.mpBgm);
        Assert.Equal(GameManager.volume_bgm, GameManager.BGM_Volume);
        Assert.Null(GameObject.Find("bgm01"));
    }

    [Fact]
    public void VoicePlaysWithItsListeners()
    {
        StartNew();
        int started = 0, completed = 0;
        GameManager.setMpStartListener(mp => started++);
        GameManager.setMpCompletionListener(mp => completed++);
        Assert.True(GameManager.playVoice(1, 2));
        Frames(2);
        Assert.Equal("vc001002000", Source(GameManager.mpVce).clip.name);
        Assert.Equal(1, started);
        Frames(70);
        Assert.Equal(1, completed);
        Assert.False(GameManager.playVoice("se01"));
    }

    [Fact]
    public void AFourthSoundEffectStopsTheFirstAndTheOthersStopOrFade()
    {
        StartNew();
        GameManager.playSe("se01");
        GameManager.playSe("se02");
        GameManager.playSe("se03");
        Frames(1);
        // A fourth effect while three are playing evicts the oldest, se01.
        GameManager.playSe("se04");
        Frames(1);
        Assert.Null(GameObject.Find("se01"));
        Assert.True(Source(GameObject.Find("se04").GetComponent<MediaPlayer>()).isPlaying);
        GameManager.stopSe("se02");
        Frames(1);
        Assert.Null(GameObject.Find("se02"));
        MediaPlayer se04 = GameManager.mpWav;
        GameManager.fadeOutSe(0.01f);
        Frames(5);
        Assert.True(se04.volume < GameManager.volume_se / 100f);
        GameManager.playSe("se00");
        // se00 counts as the tap sound until WaitTapSe runs to completion.
        Assert.True(GameManager.IsPlayTap());
        Run(GameManager.WaitTapSe());
        Assert.False(GameManager.IsPlayTap());
    }
}
