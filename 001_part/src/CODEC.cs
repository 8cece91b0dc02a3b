using System;
using UnityEngine;

[Serializable]
public class CODEC : MonoBehaviour
{
    public GUIStyle cartel;
    [NonSerialized]
    public static bool codecbutton;

    public virtual void Start()
    {
        // The codec starts closed on scene load, since one left open would carry over.
        codecbutton = false;
    }

    public virtual void OnGUI()
    {
        // Between the menu (x 20 to 270) and PAUSE (x 450 to 560). Each press opens or closes it.
        if (GUI.Button(new Rect(300, 0, 110, 40), "CODEC", cartel))
        {
            codecbutton = !codecbutton;
        }
    }
}
