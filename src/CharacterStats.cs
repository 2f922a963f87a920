/*
 * Tracks an enemy's health and shows it on an image fill bar, triggering the hit animation on the
 * sibling EnemyAiController for each hit. Once health reaches zero it disables the collider, flags
 * the AI as dead, and three seconds later bumps the shared enemy counter and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterStats : MonoBehaviour
{
    public Image healthBar;
    public float maxHealth = 100f;
    float barLoss;
    public GameObject animal;

    public float currentHealth { get; private set;  }

    EnemyAiController enemyAiController;

    private void Awake()
    {
        
        currentHealth = maxHealth;
        enemyAiController = gameObject.GetComponent<EnemyAiController>();
    }

    public void TakeDamage(float damage)
    {
        
        // The bar drops by damage/100 regardless of maxHealth, so 25 damage lowers fillAmount by
        // 0.25.
        barLoss = damage / 100;
        currentHealth -= damage;
        healthBar.fillAmount -= barLoss;
        enemyAiController.animation.SetTrigger("isHit");
        if(currentHealth <= 0)
        {
            Die();
        }
    }

    public virtual void Die()
    {
        gameObject.GetComponent<Collider>().enabled = false;
        enemyAiController.isdead = true;
        // Invoke finds the method by its string name, so renaming destroyGameObject breaks this
        // delayed call.
        Invoke("destroyGameObject", 3f);

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void destroyGameObject()
    {
        CounterManager.enemyCounter++;
        CounterManager.instance.TreeDownCounter();
        Destroy(gameObject);
    }
}
