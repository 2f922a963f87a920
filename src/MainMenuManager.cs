/*
 * Handlers for menu controls: reset time to normal speed, open links, load levels by name, pick
 * the level number, save the typed player name and quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
	public InputField userNameField;

	void Start () 
	{
		Time.timeScale = 1;
	}
	
	void Update () 
	{
	}
	public void openThisLink(string link)
	{
		Application.OpenURL (link);
	}
	public void gotoLevel(string levelName)
	{
		Application.LoadLevel (levelName);
	}
	public void setLevel(int levelNum)
	{
		// PlayerPositionManager reads this static value when the level scene starts, to choose its
		// level items and spawn point.
		PlayerPositionManager.currentLevel = levelNum;
	}
    public void getUserName()
    {
        string name = userNameField.text;
        PlayerPrefs.SetString("playerName", name); 
    }

	public void quitGame()
	{
		Application.Quit ();
	}
}
