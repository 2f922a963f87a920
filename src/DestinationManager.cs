/*
 * Turns destination objects on one at a time, in array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestinationManager : MonoBehaviour 
{
	public static bool destbool = false;
	public GameObject[] dest;
	private int destCounter;

	public int startindex;
	void Awake()
	{
		destbool = false;
	}
	void Start () 
	{
		// Start turns on the first startindex entries and moves the counter past them, so later
		// activations continue from there.
		for (int i = 0; i < startindex; i++)
		{
			destCounter++;
			
			dest[i].SetActive (true);
		}
	}

	void Update () 
	{
		// Any script can set the static flag; it is cleared before activating, so each raise turns
		// on one destination.
		if(destbool == true)
		{
			destbool = false;
			activator ();
		}
	}
	public void activator()
	{
		// Once the counter passes the last index nothing more is activated, but the counter keeps
		// growing.
		if(destCounter <= (dest.Length - 1))
			dest[destCounter].SetActive (true);
		
		destCounter++;
	}
}
