/*
 * On Awake it destroys the assigned music object. Start then begins loading sceneName in a
 * coroutine. Each frame the coroutine writes the scaled progress to the slider and a percentage
 * label until the load completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour 
{
	public string sceneName;
	public GameObject loadingScreen;
	public Slider loadingSlider;
	public Text progressText;

	public GameObject Music;
	void Awake () 
	{
		Destroy (Music.gameObject);
	}
	void Start () 
	{
		LevelLoad (sceneName);
	}
	
	void Update ()
	{	
	}
	public void LevelLoad(string sceneIndex)
	{
		StartCoroutine (LoadAsynchronously (sceneIndex));
	}
	IEnumerator LoadAsynchronously (string sceneIndex)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync (sceneIndex);
		while(!operation.isDone)
		{
			// Raw progress is divided by 0.7 and clamped to 0..1, so 0.35 shows as 0.5 (50%) and
			// anything from 0.7 up shows as full.
			float progress = Mathf.Clamp01 (operation.progress/0.7f);
			loadingSlider.value = progress;
			progressText.text = progress*100f + "%";
			yield return null;
		}
	}
}
