/*
 * Player contact sets menu.targeta to 3 outright, even if it was higher, then plays the sound and
 * removes the pickup.
 */
using UnityEngine;

public class targeta3 : MonoBehaviour
{

    public AudioClip sound;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            menu.targeta = 3;
            AudioSource.PlayClipAtPoint(sound, transform.position);
            Destroy(gameObject);
        }
    }
}
