/*
 * Polls three on-screen joysticks every frame. A finger on one of them enables this object's
 * GUITexture and plays disparosound at this object's position. Then it loads build scene 2, quits
 * the application, or loads build scene 9.
 */
using System;
using UnityEngine;

[Serializable]
public class titulos : MonoBehaviour
{
    public float primernivel = 1;
    public AudioClip disparosound;
    public Joystick newgameJoystick;
    public Joystick EXITgameJoystick;
    public Joystick VRgameJoystick;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (newgameJoystick.IsFingerDown())
        {
            this.GetComponent<GUITexture>().enabled = true;
            // PlayClipAtPoint spawns a temporary audio object and does not use an audio source on
            // this object.
            AudioSource.PlayClipAtPoint(this.disparosound, this.transform.position);
            Application.LoadLevel(2);
        }

        if (EXITgameJoystick.IsFingerDown())
        {
            this.GetComponent<GUITexture>().enabled = true;
            AudioSource.PlayClipAtPoint(this.disparosound, this.transform.position);
            // Application.Quit does nothing when running inside the editor.
            Application.Quit();
        }

        if (VRgameJoystick.IsFingerDown())
        {
            this.GetComponent<GUITexture>().enabled = true;
            AudioSource.PlayClipAtPoint(this.disparosound, this.transform.position);
            Application.LoadLevel(9);
        }
    }

    public virtual void Main()
    {
    }
}
