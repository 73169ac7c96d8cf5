using UnityEngine;

// The loading screen's progress bar.
public class LoadingLevelTips2 : MonoBehaviour
{
    public float progress;

    public void SetProgress(float rate)
    {
        progress = rate;
    }
}
