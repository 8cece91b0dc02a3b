/*
 * Destroys its own object when it collides with anything tagged "Player" or "pared". Any other
 * collision leaves it in place.
 */
using System;
using UnityEngine;

[Serializable]
public class balaenemigo : MonoBehaviour
{
    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameObject.Destroy(this.gameObject);
        }

        if (collision.gameObject.tag == "pared")
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
