/*
 * Player contact sets menu.targeta to 1 outright, even if it was higher, then plays the sound and
 * removes the pickup.
 */
using UnityEngine;

public class targeta1 : MonoBehaviour
{
    public AudioClip sound;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            menu.targeta = 1;
            AudioSource.PlayClipAtPoint(sound, transform.position);
            Destroy(gameObject);
        }
    }
}
