using UnityEngine;

public class SetPosition : MonoBehaviour
{
    public GameObject Player;
    public GameObject pos;
    private void Awake()
    {
       
    }
    // Start is called before the first frame update
    void Start()
    {
        // Needs PlayerInstanceManager.Awake to have run first. An OnEnable before this finds
        // Player null and skips the move.
        Player = PlayerInstanceManager.instance.palyer;
        Player.transform.position = pos.transform.position;
    }

    private void OnEnable()
    {
        // On later re-enables Player is already cached, so it is moved to pos.
        if (Player != null)
        {
            Player.transform.position = pos.transform.position;
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
