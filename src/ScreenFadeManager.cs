/*
 * Keeps one fade object, created on first use and kept across scene loads; FadeIn starts a
 * coroutine that raises the given color's alpha toward 1 as time passes, stores it in color each
 * frame, then calls back.
 */
using System;
using System.Collections;
using UnityEngine;

// The screen fade: fades to a color over the time given, then calls back.
public class ScreenFadeManager : MonoBehaviour
{
    private static ScreenFadeManager instance;
    public Color color;

    public static ScreenFadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ScreenFadeManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ScreenFadeManager>();
            }
            return instance;
        }
    }

    public void FadeIn(float time, Color color, Action callback)
    {
        StartCoroutine(Fade(time, color, callback));
    }

    private IEnumerator Fade(float time, Color color, Action callback)
    {
        float start = Time.time;
        do
        {
            yield return null;
            // With time 2, a frame 0.5 seconds after start gives alpha 0.25; the first frame at or
            // past 2 seconds gives 1, which ends the loop.
            color.a = Math.Min(1, (Time.time - start) / time);
            this.color = color;
        } while (color.a < 1);
        callback();
    }
}
