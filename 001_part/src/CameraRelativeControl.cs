using UnityEngine;

/// <summary>
/// The player's control script on Snake. Guards punch only while stop is not set. While BOX is the
/// chosen item, Snake hides in the box, and Vision ignores him while "boxidle" plays.
/// </summary>
public class CameraRelativeControl : MonoBehaviour
{
    [System.NonSerialized]
    public static bool stop = false;

    public void Update()
    {
        if (menu.box)
            animation.Play("boxidle", PlayMode.StopAll);
        else if (animation.IsPlaying("boxidle"))
            animation.Play("idle", PlayMode.StopAll);
    }
}
