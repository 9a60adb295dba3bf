/*
 * Runs one enemy's alert, attack, damage and death logic. Alert sets a stopping distance by weapon
 * type, sends the navmesh agent toward the player and, on its first call, starts the
 * Attack/Stop_Attack cycle after one second. FixedUpdate eases EnemyLastState_Var toward
 * EnemyCurrentState_Var into four animator floats. Enemy_Heatlh subtracts damage: a hit interrupts
 * attacking, while death stops every coroutine, hides the weapons for the type and hands the
 * object to Game_Controller or destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyCommonBehaviour : MonoBehaviour
{
    // Core
    public State EnemyType;
    public Enemy_Behavior Enemy_CurrentState;

    [HideInInspector]
    public Animator Enemy_Anim;
    [HideInInspector]
    public bool Walk_Chk, Distance_Chk, Alert_Chk;
    
    public GameObject Player, Enemy_E, Enemy_AlertE, Sword1, Sword2, Sheild, Axe, AxetoThrow,
        AxePos, Arrow, Bow, ArrowtoThrow, Arrow_Pos, BloodEffect, Canvas;
    public GameObject[] Rifle, Muzzles;
    public GameObject[] Enemy_Destinations;
    public int Weapon_No, WalkTime, Des_No;
    public Image LifeBar;
    private GameObject B;
    [HideInInspector]
    public string Enemy_Attack;
    [HideInInspector]
    public float Distance, Enemys_Distance, Attack_Time, EnemyHealth;
    [HideInInspector]
    public NavMeshAgent EnemyNav;
    [HideInInspector]
    public float BlendValue, EnemyCurrentState_Var, EnemyLastState_Var, Delay_Time;

    public bool First_Enemy;

    // Sounds
    public AudioClip[] EnemySounds;

    // Unity Core Methods
    void Start()
    {
    }
    void FixedUpdate()
    {
        // Easing runs only while the value is below 1; each tick closes 7.5 × fixedDeltaTime of
        // the gap, so a 0.02 s step moves 15% of the way to the target.
        if (EnemyLastState_Var < 1)
        {
            EnemyLastState_Var = Mathf.Lerp(EnemyLastState_Var, EnemyCurrentState_Var, 7.5f * Time.fixedDeltaTime);
            AllBlendTrees_ValueChanger(EnemyLastState_Var);
        }
    }
    // IENUMERATORS
    public IEnumerator Attack()
    {
        Enemy_Anim.SetBool(Enemy_Attack, true);
        yield return new WaitForSeconds(Attack_Time);
        // Attack and Stop_Attack start each other, so one cycle lasts Attack_Time plus Delay_Time
        // and repeats until a hit stops it or StopAllCoroutines runs on death.
        StartCoroutine("Stop_Attack");
    }
    public IEnumerator Stop_Attack()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
        // A target of 0 makes FixedUpdate ease all four blend floats back down after each attack.
        EnemyCurrentState_Var = 0;
        Enemy_Anim.speed = 1;
        yield return new WaitForSeconds(Delay_Time);
        StartCoroutine("Attack");
    }

    public void Alert()
    {
        Diactive_AllAnimationBools();
        switch (EnemyType)
        {
            case State.Unarmed:
                EnemyNav.stoppingDistance = 1.75f;
                Enemys_Distance = 1.75f;
                break;
            case State.Knife_Or_Rod:
                EnemyNav.stoppingDistance = 2.25f;
                Enemys_Distance = 2.25f;
                break;
            case State.Pistol:
                EnemyNav.stoppingDistance = 6.50f;
                Enemys_Distance = 6.50f;
                break;
            case State.Rifle:
                EnemyNav.stoppingDistance = 8.50f;
                Enemys_Distance = 8.50f;
                break;
        }
        Enemy_Anim.SetTrigger("Alert");
        // The guard matters because the agent is disabled on death and SetDestination needs an
        // active agent.
        if (EnemyNav.isActiveAndEnabled)
        {
            EnemyNav.SetDestination(Player.transform.position);
        }
        Enemy_CurrentState = Enemy_Behavior.Alert;
        Enemy_E.GetComponent<Enemy_Eyes>().enabled = false;
        Enemy_E.SetActive(false);
        // Alert_Chk is not reset in this class, so the alert sound and the delayed attack start
        // only on the first Alert.
        if (!Alert_Chk)
        {
            // EnemySounds needs at least ten clips: 0–2 for hits and death, 7 for alert, and 8–9
            // for damage.
            Play_Sound(EnemySounds[7]);
            Alert_Chk = true;
            StartCoroutine(AttackNow());
        }
    }
    public IEnumerator AttackNow()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine("Attack");
    }

    public void Run_Behind_Player()
    {
        Enemy_Anim.speed = 1;
        Diactive_AllAnimationBools();
        // A target of 1 eases the blend floats up to the running value, where FixedUpdate stops
        // updating them.
        EnemyCurrentState_Var = 1;
    }

    public void Diactive_AllAnimationBools()
    {
        Enemy_Anim.SetBool(Enemy_Attack, false);
    }
    // Enemy Health
    public void Enemy_Heatlh(float D)
    {
        EnemyHealth -= D;

        if (EnemyHealth <= 0)
        {
            StopAllCoroutines();
            Enemy_Anim.SetTrigger("Death");
            EnemyNav.enabled = false;
            Canvas.SetActive(false);
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // The integer Random.Range excludes its upper bound, so this picks clip 0, 1 or 2.
            Play_Sound(EnemySounds[Random.Range(0, 3)]);
            Destroy_This();
        }
        else
        {
            Enemy_Anim.SetTrigger("Hit");
            BloodEffect.GetComponent<ParticleSystem>().Play();
            // Stopping by name works because Attack and Stop_Attack are started by name; the cycle
            // resumes only if something starts it again.
            StopCoroutine("Attack");
            StopCoroutine("Stop_Attack");
            Play_Sound(EnemySounds[Random.Range(8, 10)]);
        }
    }
    private void Destroy_This()
    {
        switch (EnemyType)
        {
            case State.Unarmed:
                Sword1.SetActive(false);
                break;
            case State.Knife_Or_Rod:
                Sword2.SetActive(false);
                Sheild.SetActive(false);
                break;
            case State.Pistol:
                Axe.SetActive(false);
                break;
            case State.Rifle:
                Arrow.SetActive(false);
                Bow.SetActive(false);
                break;
        }

        // An object named "PatrolOfficer" is destroyed after 2.5 seconds; every other enemy is
        // passed to Game_Controller.Instance.Enemy_Count.
        if (gameObject.name != "PatrolOfficer")
        {
            Game_Controller.Instance.Enemy_Count(this.gameObject);
        }
        else{
            Destroy(gameObject, 2.5f);
        }
    }

    private void AllBlendTrees_ValueChanger(float Val)
    {
        Enemy_Anim.SetFloat("Unarmed", Val);
        Enemy_Anim.SetFloat("Knife", Val);
        Enemy_Anim.SetFloat("Pistol", Val);
        Enemy_Anim.SetFloat("Rifle", Val);
    }

    /// <summary>
    /// Pistol enemies spawn the thrown axe here and restore the held one in EndThrow; Rifle enemies
    /// show the arrow here and spawn the flying copy in EndThrow.
    /// </summary>
    public void StartThrow()
    {
        switch (EnemyType)
        {
            case State.Pistol:
                B = Instantiate(AxetoThrow, AxePos.transform.position, AxePos.transform.rotation) as GameObject;
                B.tag = "Enemy";
                Axe.SetActive(false);
                break;
            case State.Rifle:
                Arrow.SetActive(true);
                break;
        }
    }
    public void EndThrow()
    {
        switch (EnemyType)
        {
            case State.Pistol:
                Axe.SetActive(true);
                break;
            case State.Rifle:
                Arrow.SetActive(false);
                B = Instantiate(ArrowtoThrow, Arrow_Pos.transform.position, Arrow_Pos.transform.rotation) as GameObject;
                B.tag = "Enemy";
                break;
        }
    }

    public void Hit()
    {
        Play_Sound(EnemySounds[Random.Range(0, 3)]);
        BloodEffect.GetComponent<ParticleSystem>().Play();
        // Only Attack is stopped, so a pending Stop_Attack still runs and restarts Attack after
        // Delay_Time.
        StopCoroutine("Attack");
    }

    // SOUNDS
    public void Play_Sound(AudioClip S)
    {
        // Requires an AudioSource on this object; nothing plays when Constants.isSoundOn returns
        // false.
        if (Constants.isSoundOn())
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(S);
        }
    }
    public enum Enemy_Behavior
    {
        Attacking,
        Running,
        Idle_Walk,
        Alert,
        Idle
    }
    public enum State
    {
        Unarmed,
        Knife_Or_Rod,
        Pistol,
        Rifle
    }
}
