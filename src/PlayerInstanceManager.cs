using UnityEngine;

public class PlayerInstanceManager : MonoBehaviour
{
    public static PlayerInstanceManager instance;
    public GameObject palyer;
    private void Awake()
    {
        // The last instance to wake becomes the global one. SetPosition reads palyer from it in
        // Start.
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
