using UnityEngine;


public class levelComplete : MonoBehaviour
{
    public GameManager mGameManager;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any GameManager assigned in the Inspector.
        mGameManager = FindObjectOfType<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
    
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Collide"))
        {
            // The method is found by its name, so renaming levelComp breaks this silently.
            Invoke("levelComp",3f);
        }
    }

    void levelComp()
    {
        mGameManager.levelComplete();
    }
}
