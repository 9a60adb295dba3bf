/*
 * Drives an enemy dog that either idles or patrols between the Des waypoints, switches to chasing
 * the player within 10 units, bites in a repeating loop within 2.15 units, and takes damage, hit
 * pauses and death from weapon collisions. Update measures the player distance every frame and
 * branches on the flags Alert_Chk, Run_Chk, Hit_Chk and Death_Chk. The coroutines Attack,
 * Stay_Idle and Col_Return change those flags over time. Hit and death cancel running coroutines,
 * and Col_Return clears the flags so the next Update restarts the chase or the bite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogBehaviour : MonoBehaviour
{
    public GameObject Player;
    public GameObject BloodEffect;
    private Animation Anim;

    public enum StartBehviour
    {
        Idle,
        Walking,
    }
    public StartBehviour SB;

    private NavMeshAgent Nav;
    private bool Walk;
    private bool Alert_Chk;
    private bool Run_Chk;
    private bool Col_Chk;
    private bool Hit_Chk;
    private bool Death_Chk;

    private int Des_No;
    private float health;
    public BoxCollider Jaw;

    //-----Des - Destinations For dog walking around------//
    public GameObject[] Des;

    //-----DOG SOUND[0 = ALERT, 1 = ATTACK, 2 = HIT, 3 = DEATH] ------//
    public AudioClip[] DogSounds;
    private AudioSource AS;

    // Use this for initialization
    void Start()
    {
        // Requires a scene object named "Player", plus Animation, NavMeshAgent and AudioSource
        // components on this object.
        Player = GameObject.Find("Player");
        Anim = gameObject.GetComponent<Animation>();

        Nav = gameObject.GetComponent<NavMeshAgent>();
        Des_No = 0;
        Walk = true;
        Col_Chk = true;

        switch (SB)
        {
            case StartBehviour.Idle:
                Anim.Play("idleLookAround");
                break;
            case StartBehviour.Walking:
                Anim.Play("walk");
                Nav.SetDestination(Des[Des_No].transform.position);
                break;
        }

        health = 100;

        // Detaching from the parent keeps the dog's world movement free of any parent transform.
        gameObject.transform.parent = null;

        AS = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        // Despite its name, Speed holds the distance to the player.
        float Speed = Vector3.Distance(gameObject.transform.position, Player.transform.position);

        if (Speed < 10f && !Alert_Chk)
        {
            Alert();
        }

        // A remainingDistance of 0.1 or less means the waypoint is reached. Clearing Walk stops
        // Stay_Idle from starting again every frame until it sets Walk back to true.
        if (SB == StartBehviour.Walking && Nav.remainingDistance <= 0.1f && Walk && !Alert_Chk)
        {
            StartCoroutine("Stay_Idle");
            Walk = false;
        }

        if (!Hit_Chk && !Death_Chk)
        {
            if (Speed < 2.15f && Alert_Chk)
            {
                // Run_Chk keeps a second Attack loop from starting while one already runs.
                if (!Run_Chk)
                {
                    StartCoroutine(Attack());
                }
                Run_Chk = true;
            }

            else if ((Run_Chk || Alert_Chk && Nav.speed == 0) && Speed > 2.15f)
            {
                Nav.enabled = true;
                StopAllCoroutines();
                Anim.Play("run");
                Anim["run"].speed = 1.25f;
                Nav.speed = 4f;
                Run_Chk = false;
                AS.PlayOneShot(DogSounds[0]);
            }

            if (Alert_Chk)
            {
                if (Nav.isActiveAndEnabled)
                {
                    Nav.SetDestination(Player.transform.position);
                }

                gameObject.transform.LookAt(Player.transform.position);
            }

        }

        else Nav.speed = 0f;


    }

    /// <summary>
    /// Each cycle lasts 0.7 s of bite plus 1 s of idle and then restarts itself. It only ends when
    /// StopAllCoroutines runs in Update, Hit or Dog_Health.
    /// </summary>
    IEnumerator Attack()
    {
        Anim.Play("standBite");
        AS.PlayOneShot(DogSounds[1]);
        Active_Jaw();
        Nav.enabled = false;
        yield return new WaitForSeconds(0.7f);
        Anim.Play("idleNormal");
        yield return new WaitForSeconds(1f);
        StartCoroutine(Attack());
    }


    public void Alert()
    {
        Walk = false;
        // Stopping by string works because Update starts Stay_Idle by its name.
        StopCoroutine("Stay_Idle");
        Anim.Play("run");
        Anim["run"].speed = 1.25f;
        Nav.speed = 4f;
        // The stopping distance equals the 2.15-unit bite range, so the agent halts where Update's
        // attack branch takes over.
        Nav.stoppingDistance = 2.15f;
        Alert_Chk = true;
        AS.PlayOneShot(DogSounds[0]);
    }

    IEnumerator Stay_Idle()
    {
        Anim.Play("idleLookAround");
        Nav.speed = 0f;
        yield return new WaitForSeconds(2.5f);

        // Waypoint indices wrap around, so with 3 waypoints Des_No goes 0, 1, 2, 0.
        if (Des_No != Des.Length - 1)
        {
            Des_No++;
        }

        else
        {
            Des_No = 0;
        }

        Nav.SetDestination(Des[Des_No].transform.position);
        Anim.Play("walk");
        Nav.speed = 1f;
        Walk = true;
    }


    void OnCollisionEnter(Collision collision)
    {
        // A sword or large sword counts only when its root is tagged Player. An arrow clone must
        // itself carry the Player tag, and an axe counts with no tag check.
        if (((collision.gameObject.name == "Sword" || collision.gameObject.name == "LargeSword") && collision.gameObject.transform.root.tag == "Player") ||
            (collision.gameObject.name == "Axe" || (collision.gameObject.name == "arrow(Clone)" && collision.gameObject.tag == "Player")))
        {
            switch (collision.gameObject.name)
            {
                case "Sword":
                    Dog_Health(20);
                    Hit();
                    break;

                case "LargeSword":
                    Dog_Health(30);
                    Hit();
                    break;

                case "Axe":
                    Dog_Health(40);
                    Hit();
                    StartCoroutine(Return_Collision());
                    break;

                case "arrow(Clone)":
                    Dog_Health(50);
                    Hit();
                    StartCoroutine(Return_Collision());
                    break;
            }

            // Disabling the weapon's collider keeps the same strike from registering again.
            collision.collider.enabled = false;
        }

    }


    IEnumerator Return_Collision()
    {
        yield return new WaitForSeconds(0.5f);
        Col_Chk = true;
    }

    public void Hit()
    {
        Hit_Chk = true;
        BloodEffect.GetComponent<ParticleSystem>().Play();
        StopAllCoroutines();

        // After 0.75 s, clears Hit_Chk and Run_Chk so Update can resume chasing or start a new
        // bite loop.
        StartCoroutine(Col_Return());

    }

    IEnumerator Col_Return()
    {
        yield return new WaitForSeconds(0.75f);

        Hit_Chk = false;
        Run_Chk = false;
    }

    public void Active_Jaw()
    {
        Jaw.enabled = true;
    }

    /// <summary>
    /// Health is checked before damage is subtracted. With 20 damage per sword hit, health goes
    /// 100, 80, 60, 40, 20, 0, and the sixth hit triggers death.
    /// </summary>
    void Dog_Health(float Damage)
    {
        if (health <= 0)
        {
            StopAllCoroutines();
            Anim.Play("death");
            AS.PlayOneShot(DogSounds[3]);
            Death_Chk = true;
            // Turning off the body collider stops further hits during the 2.5 s before the object
            // is destroyed.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Destroy(gameObject, 2.5f);
        }
        else
        {
            health -= Damage;
            Anim.Play("getHit");
            AS.PlayOneShot(DogSounds[2]);
        }


    }


}
