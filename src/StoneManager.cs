/*
 * Handles a breakable stone whose stoneHealth is lowered from outside. Each frame it checks
 * health: at exactly 2 it swaps to the broken texture, and at zero or below it spawns the pieces
 * prefab at its first child, hides the slider, updates CounterManager's stone count and destroys
 * itself. Trigger events show the health slider's value when the player enters and hide the slider
 * when they leave.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoneManager : MonoBehaviour
{
    public StoneManager instance;
    public int stoneHealth = 5;
    public Slider healthVal;
    public GameObject thisStone;
    public bool isBroken;
    public Texture brokenStone;
    public GameObject InstentiateStones;
    GameObject StonePieces;
    Transform spawnPoint;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StonePieces = InstentiateStones;
        thisStone = transform.gameObject;
        // Requires the stone to have at least one child, whose position is where the pieces are
        // spawned.
        spawnPoint = gameObject.transform.GetChild(0).transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (stoneHealth == 2)
        {
            gameObject.GetComponent<Renderer>().material.mainTexture = brokenStone;

        }
        // isBroken makes the break happen once, so the counter is incremented a single time.
        if (stoneHealth <= 0 && !isBroken)
        {
            isBroken = true;
            Instantiate(StonePieces.gameObject, spawnPoint.transform.position, Quaternion.identity);
            healthVal.gameObject.SetActive(false);
            gameObject.SetActive(false);

            CounterManager.stoneCounter++;
            CounterManager.instance.TreeDownCounter();
            destroyStone();

        }

    }

    void destroyStone()
    {
        Destroy(thisStone);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Player"))
        {
            // Only the slider value is set here; nothing in this class re-activates a slider
            // hidden on exit.
            healthVal.value = instance.stoneHealth;
        }
    }

    void OnTriggerExit(Collider col)
    {

        if (col.transform.CompareTag("Player"))
        {
            healthVal.gameObject.SetActive(false);
        }

    }

}
