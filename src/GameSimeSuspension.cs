/*
 * Each frame, sets this object's local height to the wheel's local height plus 0.32, keeping its x
 * and z.
 */
using UnityEngine;

public class GameSimeSuspension : MonoBehaviour 
{

	public GameObject wheel;
	private float bodyHeight;

	void Update () 
	{
		bodyHeight = wheel.transform.localPosition.y + 0.32f;
		transform.localPosition = new Vector3(transform.localPosition.x, bodyHeight, transform.localPosition.z);
	}
}
