/*
 * Each physics step a Player- or Enemy-tagged collider stays in the trigger, the door plays open
 * if menu.targeta reaches levelpuerta, otherwise close. Enemies are judged by the player's card
 * too.
 */
using UnityEngine;

public class puertaautomatica : MonoBehaviour
{
    public GameObject puerta;
    public int levelpuerta;

    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
            if (menu.targeta >= levelpuerta)
                puerta.animation.Play("open", PlayMode.StopAll);
            else
                puerta.animation.Play("close", PlayMode.StopAll);

        if (other.tag == "Enemy")
            if (menu.targeta >= levelpuerta)
                puerta.animation.Play("open", PlayMode.StopAll);
            else
                puerta.animation.Play("close", PlayMode.StopAll);
    }
}
