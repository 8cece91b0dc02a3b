// Stand-in for the Joystick touch-pad script of the engine's mobile standard assets, which cannot
// be had here: written from its callers, it reads the pointer through the engine stand-in's Input.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    // True while the pointer is held down inside this pad's own GUITexture.
    public bool IsFingerDown()
    {
        return Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition);
    }
}
