using UnityEngine;

/// <summary>
/// Disables vsync and sets the target frame rate on awake.
/// </summary>
public class FrameRateLimiter : MonoBehaviour
{
    [SerializeField]
    public int FPS = 30;

    void Awake()
    {
        // Unity ignores targetFrameRate while vsync is on, so vsync is cleared first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = FPS;
    }


}
