/*
 * While an object tagged "Player" is inside this trigger and snake is not playing "boxidle", sets
 * teveo, sets Alarma.halarma and clears Alarma.contando. Ten seconds after the player leaves, both
 * Alarma flags are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Vision : MonoBehaviour
{
    public GameObject snake;
    public bool teveo;

    public virtual void Update()
    {
    }

    /// <summary>
    /// Runs every physics step while the player stays inside, so the flags are set again as soon as
    /// "boxidle" stops playing.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && !snake.animation.IsPlaying("boxidle"))
        {
            teveo = true;
            Alarma.contando = false;
            Alarma.halarma = true;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !snake.animation.IsPlaying("boxidle"))
        {
            teveo = true;
            Alarma.contando = false;
            Alarma.halarma = true;
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the ten-second wait does not block the exit callback.
    /// </summary>
    public virtual IEnumerator OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            yield return new WaitForSeconds(10);
            Alarma.contando = false;
            Alarma.halarma = false;
        }
    }

    public virtual void Main()
    {
    }
}
