using UnityEngine;

[System.Serializable]
public class Stat : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector. GetValue returns it unchanged.
    /// </summary>
    [SerializeField] int baseValue;

    public int GetValue()
    {
        return baseValue;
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
