using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject levelCompletePanel;

    /// <summary>
    /// Shows the level-complete panel and pauses the game; the main menu sets the time scale back
    /// to 1.
    /// </summary>
    public void levelComplete()
    {
        levelCompletePanel.SetActive(true);
        Time.timeScale = 0;
    }
}
