/*
 * Drives one enemy. Each frame Update picks one behaviour: backing away from the player, chasing
 * while Alarma.halarma is set, or patrolling a loop of four targets chosen by way.
 * OnCollisionEnter runs as a coroutine, so it can pause between steps. It handles being hit,
 * arriving at waypoints and touching the player, using the flags stop, atras and muriendo that
 * Update checks before moving. Once vida reaches 0, muriendofunction plays the death and removes
 * the object after three seconds. All movement freezes while the codec is active.
 */
using UnityEngine;
using System.Collections;

public class seguir : MonoBehaviour
{
    /// <summary>
    /// Hits left: each balaPlayer collision takes one while vida is at least 1, and at 0 Update
    /// starts the death.
    /// </summary>
    public float vida = 3;
    /// <summary>
    /// Set as soon as dying starts, so muriendofunction is started only once and every movement
    /// block is skipped afterwards.
    /// </summary>
    public bool muriendo = false;
    /// <summary>
    /// Freezes all movement while a hit reaction, punch or death is playing.
    /// </summary>
    public bool stop = false;
    /// <summary>
    /// The current patrol leg, from 1 to 4, selects target to target4. During the two-second pause
    /// at a waypoint it is 0, which matches no branch, so the enemy stands still.
    /// </summary>
    public float way = 1;
    /// <summary>
    /// Retreat flag. While true, the enemy faces the player but walks backwards, and both chase and
    /// patrol are skipped.
    /// </summary>
    public bool atras = false;
    public GameObject enemy;
    public Transform targetplayer;
    public Transform target;
    public Transform target2;
    public Transform target3;
    public Transform target4;
    public Rigidbody projectile;
    /// <summary>
    /// The speed given to the projectile clone, applied along the enemy's forward axis.
    /// </summary>
    public int speed = 20;
    public GameObject vision;
    /// <summary>
    /// When true, death uses the ahorcado animation instead of die2.
    /// </summary>
    public bool ahorcado = false;
    public GameObject snake;
    /// <summary>
    /// This is in units per second, because every move multiplies it by Time.deltaTime.
    /// </summary>
    public int moveSpeed = 3;  //Walk Speed
    /// <summary>
    /// This is used as a Slerp fraction of rotationSpeed * deltaTime. For example, 3 * 0.016 ≈ 0.05
    /// of the remaining angle per frame at 60 fps, so turning eases out rather than running at a
    /// fixed rate.
    /// </summary>
    public int rotationSpeed = 3; //Speed of turning
    public Transform myTransform; //current transform data of this enemy
    public AudioClip punetazosound;
    public AudioClip diesound;

    // Parte de Enemigos

    public void Awake()
    {
        // Patrol starts on the first leg, heading toward target.
        way = 1;
        myTransform = transform; //cache transform data for easy access/preformance
    }

    // Use this for initialization
    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {


        if (!CODEC.codecbutton)
        {

            // The muriendo check keeps the death coroutine from being restarted every frame.
            if (vida <= 0 && muriendo == false)
            {
                StartCoroutine( muriendofunction() );
                muriendo = true;
            }

            //Rotate towards the target
            if (atras == true && stop != true && muriendo == false)
            {
                enemy.animation.Play("atras", PlayMode.StopAll);

                Vector3 targetPoint = targetplayer.position - myTransform.position;
                // Flattening the direction limits turning to yaw, so the enemy never tilts toward
                // a player at a different height.
                targetPoint.y = 0;
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                //Move away from the target
                myTransform.position = myTransform.position - myTransform.forward * moveSpeed * Time.deltaTime;
            }

            // Chase movement. This needs atras false, so retreat and chase never run in the same
            // frame.
            if (Alarma.halarma == true &&  atras != true && stop != true && muriendo == false)
            {
                enemy.animation.Play("run", PlayMode.StopAll);

                Vector3 targetPoint = targetplayer.position - myTransform.position;
                targetPoint.y = 0;
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                //Move towards the target
                myTransform.position = myTransform.position + myTransform.forward * moveSpeed * Time.deltaTime;
            }
            else
            {
                // Patrol movement. Each leg steers toward its own target until a way-tagged
                // collision advances way.
                if (way == 1 && Alarma.halarma != true && atras != true && stop != true && muriendo == false)
                {
                    enemy.animation.Play("walk", PlayMode.StopAll);

                    Vector3 targetPoint = target.position - myTransform.position;
                    targetPoint.y = 0;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                    //Move towards the target
                    myTransform.position = myTransform.position + myTransform.forward * moveSpeed * Time.deltaTime;
                }

                if (way == 2 && Alarma.halarma != true && atras != true && stop != true && muriendo == false)
                {
                    enemy.animation.Play("walk", PlayMode.StopAll);

                    Vector3 targetPoint = target2.position - myTransform.position;
                    targetPoint.y = 0;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                    //Move towards the target
                    myTransform.position = myTransform.position + myTransform.forward * moveSpeed * Time.deltaTime;

                }

                if (way == 3 && Alarma.halarma != true && atras != true && stop != true && muriendo == false)
                {
                    enemy.animation.Play("walk", PlayMode.StopAll);

                    Vector3 targetPoint = target3.position - myTransform.position;
                    targetPoint.y = 0;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                    //Move towards the target
                    myTransform.position = myTransform.position + myTransform.forward * moveSpeed * Time.deltaTime;

                }

                if (way == 4 && Alarma.halarma != true && atras != true && stop != true && muriendo == false)
                {
                    enemy.animation.Play("walk", PlayMode.StopAll);

                    Vector3 targetPoint = target4.position - myTransform.position;
                    targetPoint.y = 0;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetPoint), rotationSpeed * Time.deltaTime);

                    //Move towards the target
                    myTransform.position = myTransform.position + myTransform.forward * moveSpeed * Time.deltaTime;

                }
            }


        }
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the waits below delay the rest of this call without
    /// blocking the frame.
    /// </summary>
    public IEnumerator OnCollisionEnter(Collision collision)
    {

        // When hit, the enemy plays die1, halts for two seconds and loses one vida. The vida >= 1
        // check stops the count from going below zero.
        if (collision.transform.tag == "balaPlayer" && vida >= 1)
        {
            AudioSource.PlayClipAtPoint(punetazosound, transform.position);
            enemy.animation.Play("die1", PlayMode.StopAll);
            stop = true;
            vida--;


            yield return new WaitForSeconds(2F);
            stop = false;

        }

        // Reaching a way marker pauses for two seconds with way at 0, then moves on. way1 leads to
        // leg 2, way2 to 3, way3 to 4 and way4 back to 1, closing the loop.
        if (collision.transform.tag == "way1")
        {
            way = 0;
            enemy.animation.Play("idle", PlayMode.StopAll);
            yield return new WaitForSeconds(2F);
            way = 2;

        }

        if (collision.transform.tag == "way2")
        {
            way = 0;
            enemy.animation.Play("idle", PlayMode.StopAll);
            yield return new WaitForSeconds(2F);
            way = 3;

        }

        if (collision.transform.tag == "way3")
        {
            way = 0;
            enemy.animation.Play("idle", PlayMode.StopAll);
            yield return new WaitForSeconds(2F);
            way = 4;

        }

        if (collision.transform.tag == "way4")
        {
            way = 0;
            enemy.animation.Play("idle", PlayMode.StopAll);
            yield return new WaitForSeconds(2F);
            way = 1;

        }

        // Player contact counts only while toques is not 0 and CameraRelativeControl.stop is not
        // true. If Snake is mid-jump, the enemy plays die2 and halts for two seconds without
        // losing vida. Otherwise it punches by firing a projectile clone forward, then after one
        // second starts a retreat.
        if (collision.transform.tag == "Player" && contadorvidas.toques != 0 && CameraRelativeControl.stop != true)
        {
            if (snake.animation.IsPlaying("jump"))
            {
                enemy.animation.Play("die2", PlayMode.StopAll);
                stop = true;

                yield return new WaitForSeconds(2F);
                stop = false;
            }
            else
            {
                enemy.animation.Play("punch", PlayMode.StopAll);
                stop = true;

                Rigidbody clone = (Rigidbody)Instantiate(projectile, enemy.transform.position, transform.rotation);
                clone.velocity = enemy.transform.TransformDirection(Vector3.forward * speed);

                yield return new WaitForSeconds(1F);
                stop = false;
                atras = true;
                StartCoroutine( atrasfunction() );
            }

        }

        // Hitting a pared-tagged object ends a retreat early.
        if (collision.transform.tag == "pared" && atras == true)
            atras = false;
    }

    /// <summary>
    /// Ends a retreat three seconds after it starts, unless a wall has already cleared atras.
    /// </summary>
    public  IEnumerator atrasfunction()
    {
        yield return new WaitForSeconds(3F);
        atras = false;
    }

    /// <summary>
    /// Removes the rigidbody and the vision object, sets Alarma.contando and plays the death
    /// animation chosen by ahorcado. After three seconds it destroys the whole enemy.
    /// </summary>
    public  IEnumerator muriendofunction()
    {
        stop = true;
        AudioSource.PlayClipAtPoint(diesound, transform.position);
        Destroy(this.rigidbody);
        Destroy(vision);
        Alarma.contando = true;
        if (ahorcado == true)
            enemy.animation.Play("ahorcado", PlayMode.StopAll);
        else enemy.animation.Play("die2", PlayMode.StopAll);

        yield return new WaitForSeconds(3F);
        Destroy(gameObject);
    }
}
