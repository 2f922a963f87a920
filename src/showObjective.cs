/*
 * Each time this object is enabled, it writes its objective string into the shared Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class showObjective : MonoBehaviour
{
    public Text objectiveText;
    public string objective;
    void OnEnable()
    {
        // Turning the text object off and on again re-runs its own enable logic every time.
        objectiveText.gameObject.SetActive(false);
        objectiveText.gameObject.SetActive(true);
        objectiveText.text = objective;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



}
