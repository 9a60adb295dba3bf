/*
 * Controls a dragon enemy that moves with its hoMove component until the player comes within 9
 * units. It then breathes fire for 5 seconds, flies straight ahead, and after 15 seconds resumes
 * its path and can be alerted again. While hoMove is disabled, Update turns the dragon level
 * toward the player and closes in whenever it is more than 8 units away. RedBlue_Icon swaps the
 * map marker sprite every 0.25 s, and the public Active_Fire and De_ActiveFire toggle the fire
 * object. Every sound is gated on Constants.isSoundOn().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dragon_Behavior : MonoBehaviour
{
    public GameObject Player;
    public GameObject StartPos;
    public GameObject Fire;
    public GameObject Fire_Collider;
    public Sprite[] H_Icon;
    public AudioClip[] DragonSounds;

    [HideInInspector]
    public bool Alert_Chk;
    [HideInInspector]
    public bool Call_Once;
    [HideInInspector]
    public bool MoveAway_Chk;
    [HideInInspector]
    public Animation Anim;

    private bool Fire_Move;

    // Use this for initialization
    void Start () {
        Player = GameObject.Find("Player");
        Anim = gameObject.GetComponent<Animation>();
        StartCoroutine(RedBlue_Icon());
        if (!Constants.isSoundOn()) {
            gameObject.GetComponent<AudioSource>().Stop();
        }
        
    }
	
	// Update is called once per frame
	void Update () {

        float Speed = Vector3.Distance(gameObject.transform.position, Player.transform.position);

        // Alert_Chk keeps the attack from restarting each frame; ReturntoSearch clears it after
        // the retreat.
        if (Speed < 9f && !Alert_Chk)
        {
            StartCoroutine(Attack());
            if (Constants.isSoundOn()) {
                gameObject.GetComponent<AudioSource>().PlayOneShot(DragonSounds[0]);
            }
            Alert_Chk = true;
        }
                
        else if(!GetComponent<hoMove>().isActiveAndEnabled)
        {
            Vector3 Dir = Player.transform.position - gameObject.transform.position;
            // Zeroing y limits the turn to yaw, so the dragon stays level when the player is above
            // or below it.
            Dir.y = 0;
            Quaternion Dir_2 = Quaternion.LookRotation(Dir);
            // A lerp factor of 2.5 × deltaTime turns the dragon gradually, about 4% of the
            // remaining angle per frame at 60 fps.
            gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Dir_2, 2.5f * Time.deltaTime);

            // Call_Once makes SearchPlayer run once per pursuit. GoAway resets it.
            if (!Call_Once)
            {
                SearchPlayer();
                Call_Once = true;
                Attack();
                
            }

            if(Speed > 8)
            {
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, Player.transform.position, 2.5f * Time.deltaTime);
            }
            
        }

        if (MoveAway_Chk)
        {
            // Moves forward at 5 units per second while retreating, until ReturntoSearch clears
            // the flag.
            gameObject.transform.Translate(Vector3.forward * Time.deltaTime * 5);
        }

        if (Fire_Move)
        {
            Fire.transform.LookAt(Player.transform.position);
        }

    }

    void SearchPlayer()
    {
        GetComponent<hoMove>().Pause();
        GetComponent<hoMove>().enabled = false;
    }

    public void GoAway()
    {
        GetComponent<hoMove>().speed = 1;
        GetComponent<hoMove>().enabled = true;
        Call_Once = false;
        StartCoroutine(ReturntoSearch());
    }

    public System.Collections.IEnumerator ReturntoSearch()
    {
        // After 15 s the dragon returns to its path, and clearing Alert_Chk lets the 9-unit check
        // trigger a new attack.
        yield return new WaitForSeconds(15);
        MoveAway_Chk = false;
        GetComponent<hoMove>().moveToPath = true;
        GetComponent<hoMove>().Resume();
        Alert_Chk = false;
    }


    public System.Collections.IEnumerator Attack()
    {
        // Disabling hoMove first hands movement to Update's pursuit branch for the 5-second
        // breath.
        SearchPlayer();
        Anim.Play("fly_breath");
        Anim["fly_breath"].speed = 0.75f;
        if (Constants.isSoundOn()) {
            gameObject.GetComponent<AudioSource>().PlayOneShot(DragonSounds[1]);
        }
        yield return new WaitForSeconds(5);
        
        Anim.Stop("fly_breath");
        if (Constants.isSoundOn()) {
            gameObject.GetComponent<AudioSource>().PlayOneShot(DragonSounds[2]);
        }
        // GoAway re-enables hoMove and schedules ReturntoSearch. MoveAway_Chk then drives the
        // forward retreat in Update.
        GoAway();
        if (!Anim.IsPlaying("fly_breath")) Anim.Play("fly");
        MoveAway_Chk = true;
        
        
    }

    IEnumerator RedBlue_Icon()
    {
        // H_Icon needs at least two sprites. The coroutine restarts itself, so the flashing never
        // stops while the object lives.
        gameObject.GetComponent<MapMarker>().markerSprite = H_Icon[0];

        yield return new WaitForSeconds(0.25f);

        gameObject.GetComponent<MapMarker>().markerSprite = H_Icon[1];

        yield return new WaitForSeconds(0.25f);

        StartCoroutine(RedBlue_Icon());

    }

    public void Active_Fire()
    {
        Fire_Collider.GetComponent<SphereCollider>().enabled = true;
        // Fire_Move makes Update point the fire object at the player each frame until
        // De_ActiveFire clears it.
        Fire_Move = true;
        Fire.SetActive(true);
    }

    public void De_ActiveFire()
    {
        Fire_Move = false;
        Fire.SetActive(false);
    }


}
