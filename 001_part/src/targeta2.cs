/*
 * Player contact sets menu.targeta to 2 outright, even if it was higher, then plays the sound and
 * removes the pickup.
 */
using UnityEngine;

public class targeta2 : MonoBehaviour
{
    public AudioClip sound;

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            menu.targeta = 2;
            AudioSource.PlayClipAtPoint(sound, transform.position);
            Destroy(gameObject);
        }
    }
}
