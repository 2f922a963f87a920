/*
 * Applies damage to the player when an enemy's spear trigger touches them during an attack,
 * reading attack flags from the EnemyAiController on a parent object.
 */
using UnityEngine;

public class WeaponSpear : MonoBehaviour
{
    EnemyAiController enemyAiController;
    public int damagePlayer;

    // Start is called before the first frame update
    void Start()
    {
        enemyAiController = gameObject.GetComponentInParent<EnemyAiController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public  void OnTriggerEnter(Collider col)
    {
        // Both attack flags must be set; clearing isAttack afterwards limits each swing to one
        // hit.
        if (col.transform.CompareTag("Player") && enemyAiController.isattacking && enemyAiController.isAttack)
        {
            enemyAiController.isAttack = false;
            col.gameObject.GetComponent<RPGCharacterAnims.RPGCharacterController>().DamageHealth(damagePlayer);
        }

        else if (col.transform.tag != "Player" && enemyAiController.isAttack)
        {
            enemyAiController.isAttack = false;
        }
    }
}
