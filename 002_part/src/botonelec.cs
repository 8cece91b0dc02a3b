/*
 * When hit by an object tagged "balaPlayer", plays the "off" animation on i and stops its other
 * animations, then destroys sueloelectrificado and this object.
 */
using System;
using UnityEngine;

[Serializable]
public class botonelec : MonoBehaviour
{
    public GameObject i;
    public GameObject sueloelectrificado;

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "balaPlayer")
        {
            i.animation.Play("off", PlayMode.StopAll);
            GameObject.Destroy(sueloelectrificado);
            GameObject.Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
