using System.Collections;
using UnityEngine;

// A media player with an Android-like API over an AudioSource: GameManager's BGM, voices and
// sound effects play on it.
public class MediaPlayer : MonoBehaviour
{
    public delegate void OnStartListener(MediaPlayer mp);
    public delegate void OnCompletionListener(MediaPlayer mp);
    public delegate void OnBgmFadeTimer();

    // 0 voice, 1 sound effect, 2 BGM
    public int kind;
    public string tag;
    public OnStartListener mOnStartListener;
    public OnCompletionListener mOnCompletionListener;
    // While armed (fadestart is the Time.time it was armed at), the timer is called every mBgmDelay seconds.
    public OnBgmFadeTimer mBgmFadeTimer;
    public float mBgmDelay;
    public float fadestart;

    private AudioSource source;
    private bool playing;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
    }

    void Update()
    {
        if (mBgmFadeTimer != null && fadestart > 0 && Time.time - fadestart >= mBgmDelay)
        {
            fadestart = Time.time;
            mBgmFadeTimer();
        }
        if (playing && !source.isPlaying)
        {
            playing = false;
            if (mOnCompletionListener != null)
            {
                mOnCompletionListener(this);
            }
            if (kind == 1)
            {
                Debug.Log("MediaPlayer:Update:Complete:" + name);
                Destroy(gameObject);
            }
        }
    }

    public float volume
    {
        get { return source.volume; }
        set { source.volume = value; }
    }

    // Loads the sound (now, or on the next frame) and plays it once loaded, if nothing plays.
    public void SetDataSource(string fname, bool sync)
    {
        if (sync)
        {
            Load(fname);
        }
        else
        {
            StartCoroutine(LoadNextFrame(fname));
        }
    }

    private IEnumerator LoadNextFrame(string fname)
    {
        yield return null;
        Load(fname);
    }

    private void Load(string fname)
    {
        source.clip = Resources.Load<AudioClip>("Sound/" + fname);
        if (!playing)
        {
            start();
        }
    }

    public void start()
    {
        if (source.clip == null)
        {
            return;
        }
        source.Play();
        playing = true;
        if (mOnStartListener != null)
        {
            mOnStartListener(this);
        }
    }

    public void pause()
    {
        source.Pause();
        playing = false;
    }

    public void stop()
    {
        source.Stop();
        playing = false;
    }

    public void seekTo(float msec)
    {
        source.time = msec / 1000.0f;
    }

    public void setLooping(bool looping)
    {
        source.loop = looping;
    }

    public void reset()
    {
        stop();
        source.clip = null;
    }

    public void release()
    {
        source.clip = null;
    }
}
