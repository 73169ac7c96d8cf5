using UnityEngine;

// The parent of the sound objects: makes the media players that GameManager plays on.
public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("SoundManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<SoundManager>();
            }
            return instance;
        }
    }

    // A child object of that name with a MediaPlayer.
    public MediaPlayer createMediaPlayer(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform);
        go.AddComponent<AudioSource>();
        return go.AddComponent<MediaPlayer>();
    }

    public MediaPlayer Play(string fname, bool loop)
    {
        MediaPlayer mp = createMediaPlayer(fname);
        mp.setLooping(loop);
        mp.SetDataSource(fname, true);
        return mp;
    }
}
