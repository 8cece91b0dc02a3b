/*
 * While a Player-tagged collider stays inside and the punch stick is held, Snake snaps to this
 * trigger's rotation.
 */
using UnityEngine;

public class mirasoldadopunetazo : MonoBehaviour
{
    public Joystick PunchJoystick;
    public GameObject Snake;

    public void OnTriggerStay(Collider other)
    {

        if (other.tag == "Player" && PunchJoystick.IsFingerDown())
            Snake.transform.rotation = transform.rotation;
    }
}
