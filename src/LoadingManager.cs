/*
 * Loads LevelName asynchronously with scene activation held back. Each frame it mirrors the raw
 * progress on a slider and changes the label once progress passes 0.8. It then allows activation
 * again; the assigned music object is destroyed in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour 
{
	public Text loadingText;
	public string LevelName;
	public Slider loadingSlider;
	AsyncOperation asyncOper;

	public GameObject Music;
	private float num;
	void Awake()
	{
		Destroy (Music);	
	}
	void Start() 
	{
		startLoading ();
	}
	public void startLoading()
	{
		// The coroutine runs up to its first yield immediately, so asyncOper is set before the
		// first Update reads it.
		StartCoroutine (load());
	}
	IEnumerator load()
	{
		asyncOper = Application.LoadLevelAsync (LevelName);
		asyncOper.allowSceneActivation = false;
		yield return asyncOper;
	}
	void AlmostReady()
	{
		loadingText.text = "Almost Ready";
	}

	public void ActivateScene()
	{
		asyncOper.allowSceneActivation = true;
	}
	// Update is called once per frame
	void Update () 
	{
		loadingSlider.value = asyncOper.progress;
		
		if (asyncOper.progress > 0.8f) 
		{
			AlmostReady ();
		}
		// Because this runs every frame, the hold set in load is lifted from the first Update
		// onward.
		ActivateScene ();
	}
}
