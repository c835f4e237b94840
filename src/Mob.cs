/*
 * Drives one creature: it wanders between random waypoints, picks a target, chases and hits it
 * once aggroed, and dies and despawns when its health runs out. Update reads the target, aggro and
 * timestamp fields, and CheckIfStuck, FindTarget, TakeDamage and Teleport change them from timers
 * or messages. Delayed Invoke calls split each attack, hit and death into an animation start and a
 * later effect. Teleport drops the mob near its target when it falls or strays far from the
 * player.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(KeepOnTopOfTerrain))]
public class Mob : MonoBehaviour
{
    /// <summary>
    /// Wander speed; chasing moves at twice this.
    /// </summary>
    public float Speed = 5.0f;
    public bool Aggressive = true;
    public bool Carnivore = true;
    /// <summary>
    /// Horizontal distance within which an Aggressive mob starts chasing its target.
    /// </summary>
    public float AggroRadius = 20.0f;
    public bool Wander = true;
    public float Health = 100.0f;
    public float AttackDistance = 6.0f;
    /// <summary>
    /// Seconds between attack starts; 1.0 means an attack once more than 1000 ms have passed.
    /// </summary>
    public float AttackSpeed = 1.0f;
    public float Damage = 10.0f;
    public Item Drop = Item.None;

    public bool Dead = false;
    public String Animation_Hit;
    public String Animation_Walk;
    public String Animation_Death;
    public String Animation_Idle;
    public String Animation_Attack;

    public AudioClip Audio_Hit;
    public AudioClip Audio_Attack;

    private DateTime timeOfDeath;

    private GameObject target;
    private Transform player;
    private CharacterController controller;

    private System.Random random = new System.Random();

    private DateTime lastWaypoint = DateTime.Now;
    private DateTime lastAttack = DateTime.Now;
    /// <summary>
    /// Set by the aggro radius or by any hit taken; only Teleport clears it.
    /// </summary>
    private Boolean aggro = false;

    private Vector3 wayPoint;
    private Vector3 lastPosition;

    void Start()
    {
        controller = GetComponent<CharacterController>();

        if (Wander)
        {
            GetNewWayPoint();
        }
        // CheckIfStuck runs every second and FindTarget every ten seconds, so the target is picked
        // again periodically.
        InvokeRepeating("CheckIfStuck", 1.0f, 1.0f);
        InvokeRepeating("FindTarget", 10f, 10f);

        // Update reads player, so it must be set before Teleport, which picks a target itself if
        // none is set.
        player = GameObject.Find("Player").transform;
        Teleport();
    }

    void Update()
    {
        // Also catches a target object that has been destroyed, since Unity compares destroyed
        // objects equal to null.
        if (target == null)
        {
            FindTarget();
        }

        if (Dead)
        {
            TimeSpan timeElapsed = DateTime.Now - timeOfDeath;
            if (timeElapsed.TotalMilliseconds > 5000)
            {
                // A dead mob is removed 5000 ms after Die.
                Destroy(gameObject);
            }
            return;
        }

        // Distances ignore height by moving the target's point to the mob's own y.
        float distance = Vector3.Distance(transform.position, new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z));
        float playerDistance = Vector3.Distance(transform.position, new Vector3(player.position.x, transform.position.y, player.position.z));
        // A mob that fell below y -100 or is more than 200 units from the player is placed near
        // its target again, which also ends its aggro.
        if (transform.position.y < -100 || playerDistance > 200)
        {
            Teleport();
            return;
        }
        if (Aggressive && distance <= AggroRadius)
        {
            aggro = true;
        }

        // Only Player and Mob tags are checked; any other target is treated as alive.
        Boolean targetDead = false;
        if (target.tag == "Player") {
            targetDead = target.GetComponent<PlayerController>().Dead;
        } else if (target.tag == "Mob") {
            targetDead = target.GetComponent<Mob>().Dead;
        }

        if (aggro && !targetDead)
        {
            transform.LookAt(new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z));
            if (distance < AttackDistance)
            {
                if (!animation.IsPlaying(this.Animation_Idle) && !animation.IsPlaying(Animation_Attack) && !animation.IsPlaying(Animation_Hit))
                {
                    animation.Stop();
                    animation.CrossFade(this.Animation_Idle);
                }

                TimeSpan timeElapsed = DateTime.Now - lastAttack;
                // Attack runs 0.5 s later and checks the range again, so a target that has stepped
                // away by then takes no damage.
                if (timeElapsed.TotalMilliseconds > AttackSpeed*1000)
                {
                    lastAttack = DateTime.Now;
                    animation.CrossFade(this.Animation_Attack);
                    if (this.Audio_Attack != null) {
                        GetComponent<AudioSource>().PlayOneShot(this.Audio_Attack);
                    }

                    Invoke("Attack", 0.5f);
                }
            }
            else
            {
                Debug.Log("here");
                // Movement pauses while the attack animation plays.
                if (!animation.IsPlaying(Animation_Attack))
                {
                    controller.Move(transform.forward * (Speed*2) * Time.deltaTime);
                }
                PlayWalk();
            }
        }
        else if (Wander)
        {
            TimeSpan timeElapsed = DateTime.Now - lastWaypoint;
            // A new wander waypoint every 10 s; CheckIfStuck can pick one sooner.
            if (timeElapsed.TotalMilliseconds > 10000)
            {
                lastWaypoint = DateTime.Now;
                GetNewWayPoint();
            }

            transform.LookAt(new Vector3(wayPoint.x, transform.position.y, wayPoint.z));
            if (!animation.IsPlaying(Animation_Attack))
            {
                controller.Move(transform.forward * Speed * Time.deltaTime);
            }
            PlayWalk();
        }
    }

    /// <summary>
    /// Starts from the player and, for carnivores, swaps in the nearest other Mob closer than the
    /// player, using full 3D distance. Example: player 30 away, another mob 12 away, so that mob
    /// becomes the target.
    /// </summary>
    private void FindTarget()
    {
        target = GameObject.Find("Player");
        if (Carnivore)
        {
            float nearest = Vector3.Distance(transform.position, GameObject.Find("Player").transform.position);
            GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob");
            for (int i = 0; i < mobs.Length; i++)
            {
                if (mobs[i] == this.gameObject)
                {
                    continue;
                }
                float dist = Vector3.Distance(transform.position, mobs[i].transform.position);
                if (dist < nearest)
                {
                    nearest = dist;
                    target = mobs[i];
                }
            }
        }
    }

    private void CheckIfStuck()
    {
        // No change in position over one second counts as stuck, so a new waypoint is chosen and
        // its timer reset.
        if (transform.position == lastPosition)
        {
            lastWaypoint = DateTime.Now;
            GetNewWayPoint();
        }
        lastPosition = transform.position;
    }

    private void Attack()
    {
        float distance = Vector3.Distance(transform.position, new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z));
        if (distance < AttackDistance)
        {
            target.SendMessage("TakeDamage", Damage);
        }

        // The hit mob turns on this one, even if the blow missed.
        if (target.tag == "Mob") {
            target.SendMessage("SetTarget", this.gameObject);
        }
    }

    private void PlayWalk()
    {
        if (!animation.IsPlaying(this.Animation_Walk) && !animation.IsPlaying(Animation_Attack) && !animation.IsPlaying(Animation_Hit))
        {
            animation.CrossFade(this.Animation_Walk);
        }
    }

    /// <summary>
    /// Ignored when already dead or when the current target is a dead player. With Health 100 and
    /// Damage 10, the tenth hit kills.
    /// </summary>
    public void TakeDamage(float amount)
    {
        if (Dead)
        {
            return;
        }
        if (target.tag == "Player" && target.GetComponent<PlayerController>().Dead)
        {
            return;
        }
        aggro = true;
        Health -= amount;
        Invoke("PlayHit", 0.5f);
        if (Health <= 0)
        {
            Die();
        }
    }

    public void SetTarget(GameObject newTarget)
    {
        target = newTarget;
    }

    private void PlayHit()
    {
        if (Audio_Hit != null) {
            GetComponent<AudioSource>().PlayOneShot(Audio_Hit);
        }
        animation.CrossFade(this.Animation_Hit);
    }

    private void Die()
    {
        Invoke("PlayDeath", 0.5f);
        // Dead is set at once so later hits and Update movement stop, while the death animation
        // starts 0.5 s later.
        Dead = true;
        timeOfDeath = DateTime.Now;

        // The drop goes only to a player target, one second after death.
        if (target.tag == "Player")
        {
            Invoke("DoDrop", 1.0f);
        }
    }

    private void DoDrop()
    {
        if (Drop != Item.None)
        {
            // Adds one of the Drop item to the target's Inventory.
            target.GetComponent<Inventory>().AddToBag(Drop, 1);
            GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage("Gained " + Drop.ToString() + " x 1");
        }
    }

    private void PlayDeath()
    {
        animation.Stop();
        animation.Play(Animation_Death);
    }

    public void Teleport()
    {
        Teleport(100);
    }

    public void Teleport(int distance)
    {
        if (target == null)
        {
            FindTarget();
        }
        Vector3 targetPosition = target.transform.position;
        // Next excludes its upper bound: each axis offset lies between distance-10 and distance-1
        // with a random sign. For 100 that is 90 to 99, about 127 to 140 units from the target
        // across the ground.
        int negX = random.Next(0, 2) == 0 ? 1 : -1;
        int negZ = random.Next(0, 2) == 0 ? 1 : -1;
        int randomX = random.Next(distance - 10, distance) * negX;
        int randomZ = random.Next(distance - 10, distance) * negZ;
        // Placed at height 5, then KeepOnTopOfTerrain.Check adjusts the height.
        Vector3 teleportTo = new Vector3(targetPosition.x + randomX, 5, targetPosition.z + randomZ);
        transform.position = teleportTo;
        GetComponent<KeepOnTopOfTerrain>().Check();
        aggro = false;
    }

    private void GetNewWayPoint()
    {
        int negX = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
        // Integer Range excludes its maximum, so each axis moves 100 to 199 units, with a random
        // sign, from the mob's local position at its current height.
        int randomX = UnityEngine.Random.Range(100, 200) * negX;
        int negZ = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
        int randomZ = UnityEngine.Random.Range(100, 200) * negZ;
        wayPoint = new Vector3(transform.localPosition.x + randomX, transform.localPosition.y, transform.localPosition.z + randomZ);
    }
}
