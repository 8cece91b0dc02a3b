/*
 * While a Player-tagged collider stays inside and the shoot stick is held, Snake snaps to this
 * trigger's rotation.
 */
using UnityEngine;

public class mirasoldadodisparo : MonoBehaviour
{
    public Joystick ShootJoystick;
    public GameObject Snake;

    public void OnTriggerStay(Collider other)
    {

        if (other.tag == "Player" && ShootJoystick.IsFingerDown())
            Snake.transform.rotation = transform.rotation;
    }
}
