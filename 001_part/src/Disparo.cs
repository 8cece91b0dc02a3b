using UnityEngine;
using System.Collections;

[System.Serializable]
public class Disparo : MonoBehaviour
{
    public Rigidbody projectile;
    public int speed = 20;
    public GameObject enemy;
    public GameObject enemypadre;
    public GameObject enemyhijo;
    public bool disparoact = false;
    public AudioClip disparosound;

    public virtual void OnTriggerStay(Collider other)
    {
        if (contadorvidas.toques != 0 && Alarma.halarma == true && other.tag == "Player" && disparoact == false)
        {
            // Set before starting the coroutine so later trigger frames start no second one until
            // the shot cycle clears it.
            disparoact = true;
            StartCoroutine_Auto(disparo());
        }
    }
    public virtual IEnumerator disparo()
    {
        if (!CODEC.codecbutton && disparoact == true)
        {
            yield return new WaitForSeconds(2);
            Rigidbody clone = (Rigidbody)Instantiate(projectile, enemy.transform.position, enemy.transform.rotation);
            AudioSource.PlayClipAtPoint(disparosound, transform.position);
            clone.velocity = enemy.transform.TransformDirection(Vector3.forward * speed);
            seguir Enemyscript = (seguir)enemypadre.GetComponent(typeof(seguir));
            Enemyscript.stop = true;
            enemyhijo.animation.Play("shoot", PlayMode.StopAll);
            // Pursuit stays paused for half a second while the shoot animation plays.
            yield return new WaitForSeconds(0.5f);
            Enemyscript.stop = false;
            yield return new WaitForSeconds(2);
        }
        // After a shot, cleared only after a further two seconds, so one shot cycle lasts about
        // 4.5 seconds; a cycle begun with the codec open fires nothing and clears it at once.
        disparoact = false;
    }
    public virtual void Main()
    {
    }
}
