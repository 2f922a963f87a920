/*
 * Loads the startMenu scene four seconds after this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour 
{
	void Start () 
	{
		Invoke ("startGame", 4f);

	}

	void Update () 
	{
		
	}
	void startGame()
	{
		SceneManager.LoadScene ("startMenu");
	}
}
