using UnityEngine;

/// <summary>
/// The alarm, placed once in a level. Vision sets halarma on a sighting. contando is a pending
/// clear-down, set when a guard starts dying: ten seconds later, the same wait as Vision's, the
/// alarm goes off. A sighting clears contando, and the count starts over the next time.
/// </summary>
public class Alarma : MonoBehaviour
{
    [System.NonSerialized]
    public static bool halarma = false;
    [System.NonSerialized]
    public static bool contando = false;
    public float cuenta = 0;

    public void Update()
    {
        // Game time, so a pause stops the count.
        if (contando)
            cuenta += Time.deltaTime;
        else
            cuenta = 0;

        if (cuenta >= 10)
        {
            halarma = false;
            contando = false;
            cuenta = 0;
        }
    }
}
