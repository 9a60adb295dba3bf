/*
 * Moves an object named "Horse" from patrolling to chasing the Player, then replaces its rider
 * with a Guard. Start begins a two-sprite marker flicker and a check every 0.5 s; when hoMove is
 * enabled and the Player is within 10 units, Alert hands movement to the NavMeshAgent, and 0.55 s
 * later AlertNow sets IsAlert so Update begins steering. Once the remaining distance is at most 4,
 * Update sets Reached and starts Getoff. Getoff and Stop_Getoff slide the Rider, hide it, spawn
 * Guard at G_Pos and disable this component.
 */
using UnityEngine;
using System.Collections;

public class Horse_Controller : MonoBehaviour
{
    private NavMeshAgent HorseNav;
    /// <summary>
    /// Set only by AlertNow; it enables Update's chase and ends DetectPlayer's polling.
    /// </summary>
    private bool IsAlert = false;
    /// <summary>
    /// Set once on arrival; it keeps the arrival branch from running again and ends RedBlue_Icon's
    /// loop.
    /// </summary>
    private bool Reached = false;
    /// <summary>
    /// True for about 1.25 s, from Getoff until Stop_Getoff, while Update moves the Rider each
    /// frame.
    /// </summary>
    private bool GetOff_Chk = false;
    public GameObject Player;
    public GameObject Alert_Eyes;
    public GameObject Guard;
    public GameObject Rider;
    public GameObject Eyes;
    public GameObject G_Pos;
    /// <summary>
    /// Needs at least two entries, since RedBlue_Icon alternates indices 0 and 1.
    /// </summary>
    public Sprite[] C_Icon;

    Animation Anim;

    /// <summary>
    /// Needs at least four entries: 0 walk loop, 1 arrival, 2 get-off, 3 alert.
    /// </summary>
    public AudioClip[] HorseSounds;

    void Start()
    {
        Player = GameObject.Find("Player");
        Anim = gameObject.GetComponent<Animation>();
        // Only these exact names start the loops, so an object with any other name never alerts
        // through DetectPlayer.
        if (gameObject.name == "PoliceCar" || gameObject.name == "Horse")
        {
            StartCoroutine(RedBlue_Icon());
            StartCoroutine(DetectPlayer());
        }
        HorseNav = gameObject.GetComponent<NavMeshAgent>();

        // Turn Off Sound If Player Is On Mute
        if (!Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }
    }
    void Update()
    {
        if (IsAlert == true && Reached == false)
        {
            if (gameObject.name == "Horse")
            {
                if (HorseNav.isActiveAndEnabled)
                {
                    HorseNav.SetDestination(Player.transform.position);
                    Anim.Play("horseWalk");
                }
                // A distance of exactly zero returns early, so only distances above 0 and up to 4
                // trigger arrival.
                if (HorseNav.isActiveAndEnabled && HorseNav.remainingDistance <= 0)
                {
                    return;
                }
                if (HorseNav.isActiveAndEnabled && HorseNav.remainingDistance <= 4)
                {
                    Anim["horseTwoLegs"].speed = 0.75f;
                    gameObject.GetComponent<AudioSource>().clip = null;

                    if (Constants.isSoundOn())
                    {
                        gameObject.GetComponent<AudioSource>().PlayOneShot(HorseSounds[1]);
                    }
                    Anim.Play("horseTwoLegs");
                    // Turning the agent off stops further steering toward the Player.
                    HorseNav.enabled = false;

                    Reached = true;
                    Alert_Eyes.SetActive(false);
                    StartCoroutine(Getoff());
                    StopCoroutine(RedBlue_Icon());
                }
                
            }

        }

        if (GetOff_Chk == true)
        {
            // Moves the Rider left and down in its own space at 1 unit per second, about 1.25
            // units each way in total.
            Rider.transform.Translate(Vector3.left * Time.deltaTime * 1f);
            Rider.transform.Translate(Vector3.down * Time.deltaTime * 1f);
        }
    }
    IEnumerator Getoff()
    {
        yield return new WaitForSeconds(1.5f);
        GetOff_Chk = true;
        Rider.GetComponent<Animator>().SetTrigger("get_off");
        Anim.Play("horseIdle");

        //play sound
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(HorseSounds[2]);
        }
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(Stop_Getoff());            
    }
    IEnumerator Stop_Getoff()
    {
        yield return new WaitForSeconds(1f);
        GetOff_Chk = false;
        // Detached before hiding; its rotation is still copied to the spawned Guard below.
        Rider.transform.parent = null;
        Rider.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
        GameObject S = Instantiate(Guard, G_Pos.transform.position, Quaternion.identity) as GameObject;
        S.transform.rotation = Rider.transform.rotation;
        S.GetComponent<Enemy_Behaviour>().EnemyType = EnemyCommonBehaviour.State.Knife_Or_Rod;
        S.GetComponent<Enemy_Behaviour>().StartCoroutine("Alert_Me");
        S.gameObject.name = "PatrolOfficer";

        // Disabling this component stops Update, so Rider movement and chasing end here.
        gameObject.GetComponent<Horse_Controller>().enabled = false;
    }
    public void Alert()
    {
        gameObject.GetComponent<hoMove>().Stop();
        gameObject.GetComponent<hoMove>().enabled = false;
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(HorseSounds[3]);
        }
        HorseNav.enabled = true;
        HorseNav.SetDestination(Player.transform.position);
        HorseNav.speed = 6f;
        // Stopping at 3 lies inside the arrival range of 4, so the agent passes the arrival check
        // before it halts.
        HorseNav.stoppingDistance = 3;
        Alert_Eyes.SetActive(true);
        StartCoroutine(Play_walkSound());
        if (Eyes != null)
        {
            Eyes.SetActive(false);
        }
        StartCoroutine(AlertNow());
            
    }
    IEnumerator Play_walkSound()
    {
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<AudioSource>().clip = HorseSounds[0];
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
    IEnumerator DetectPlayer()
    {
        yield return new WaitForSeconds(0.5f);
        // Alert disables hoMove, so later polls fail this test even before IsAlert becomes true.
        if (gameObject.GetComponent<hoMove>().enabled && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 10)
        {
            Alert();
        }          
            
        // Re-runs itself every 0.5 s until AlertNow has set IsAlert.
        if(IsAlert == false)
        {
            StartCoroutine(DetectPlayer());           
        }         
    }
    IEnumerator AlertNow()
    {
        yield return new WaitForSeconds(0.55f);
        IsAlert = true;
    }

    IEnumerator RedBlue_Icon()
    {
        gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[0];
        yield return new WaitForSeconds(0.25f);
        gameObject.GetComponent<MapMarker>().markerSprite = C_Icon[1];
        yield return new WaitForSeconds(0.25f);
        // Each cycle shows both sprites for 0.25 s each and repeats until arrival.
        if(Reached == false)
        {
            StartCoroutine(RedBlue_Icon());
        }          
    }
}
