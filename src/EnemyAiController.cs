/*
 * Chases the player once it is within lookRadius. Within the agent's stopping distance it also
 * fires the attack trigger at most attackRate times a second and raises isAttack for that swing.
 * The player is read from PlayerInstanceManager.instance each frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAiController : MonoBehaviour
{
    public Animator animation;
    public float lookRadius = 10f;
    public float attackRate = 1f;
    public bool isdead;
    public bool isattacking;
    public bool isAttack;

    NavMeshAgent agent;
    float nextAttackTime;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (isdead)
        {
            // A dead enemy stands still and attacks no more.
            agent.isStopped = true;
            isattacking = false;
            isAttack = false;
            return;
        }

        Transform target = PlayerInstanceManager.instance.palyer.transform;
        float distance = Vector3.Distance(target.position, transform.position);
        isattacking = false;
        if (distance <= lookRadius)
        {
            agent.SetDestination(target.position);
            // With stoppingDistance 2, a player 1.5 away is attacked, while one 2.5 away is only
            // chased.
            isattacking = distance <= agent.stoppingDistance;
        }

        if (!isattacking)
        {
            isAttack = false;
        }
        else if (Time.time >= nextAttackTime)
        {
            // Each swing can hurt the player once; WeaponSpear clears isAttack when it lands.
            nextAttackTime = Time.time + 1f / attackRate;
            isAttack = true;
            animation.SetTrigger("attack");
        }
    }
}
