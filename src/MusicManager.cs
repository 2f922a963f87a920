/*
 * Keeps a single music object alive across scene loads while the loaded scene index is below 4. It
 * destroys later copies, and destroys itself from index 4 on.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
	public static MusicManager instance;
	void Start () 
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
	}
	
	void Update () 
	{
		if (Application.loadedLevel < 4)
		{
			DontDestroyOnLoad (transform.gameObject);
		}
		else
		{
			Destroy (transform.gameObject);
		}
	}
}
