/*
 * Draws an immediate-mode pause menu whose buttons depend on isPaused. Pausing freezes game time
 * by setting Time.timeScale to 0, and each of Quit, Restart and Continue sets it back to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class pause : MonoBehaviour
{
    public GUIStyle cartel;
    public bool isPaused;

    public virtual void Start()
    {
        // Starts the scene at normal speed whatever time scale was in effect before it loaded.
        Time.timeScale = 1;
    }

    public virtual void OnGUI()
    {
        if (isPaused)
        {
            if (GUI.Button(new Rect(450, 160, 110, 40), "Quit", cartel))
            {
                Time.timeScale = 1;
                this.GetComponent<GUITexture>().enabled = true;
                Application.LoadLevel(0);
            }

            if (GUI.Button(new Rect(450, 80, 110, 40), "Restart", cartel))
            {
                print("Restart");
                this.GetComponent<GUITexture>().enabled = true;
                Time.timeScale = 1;
                // Reloads the current scene by its own build index, which restarts the level.
                Application.LoadLevel(Application.loadedLevel);
                isPaused = false;
            }

            // Continue uses the same rectangle as PAUSE, so one of the two always sits at that
            // spot.
            if (GUI.Button(new Rect(450, 0, 110, 40), "Continue", cartel))
            {
                print("Continue");
                Time.timeScale = 1;
                isPaused = false;
            }
        }
        else
        {
            if (GUI.Button(new Rect(450, 0, 110, 40), "PAUSE", cartel))
            {
                Time.timeScale = 0;
                isPaused = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
