using UnityEngine;

/// <summary>
/// The player's health, on Snake: toques starts full at 20 and each enemy bullet that hits takes
/// one. menu, vidaspantalla, Disparo and seguir read it.
/// </summary>
public class contadorvidas : MonoBehaviour
{
    [System.NonSerialized]
    public static int toques = 20;

    public void Start()
    {
        // 20 is the top value the on-screen counter has a texture for; a restart starts full again.
        toques = 20;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // The guard's gun and its punch both fire an object carrying balaenemigo.
        if (collision.gameObject.GetComponent(typeof(balaenemigo)) != null && toques > 0)
            toques--;
    }
}
