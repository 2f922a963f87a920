/*
 * Sets up the level chosen in the static currentLevel. Awake shows a blocking overlay, and Start
 * keeps only the level item at that index, destroying the others. After 0.2 seconds the first
 * child of playerHolder moves to the matching spawn point; the other spawn points are hidden and
 * the overlay is removed.
 */
using UnityEngine;

public class PlayerPositionManager : MonoBehaviour 
{
	public GameManager mGameManager;
	public GameObject[] playerPositions;
	public GameObject[] levelItems;
	public GameObject playerHolder;
	public GameObject blockOut;
	public static int currentLevel;


	void Start () 
	{
		showHideLevelItems (currentLevel);
		// Invoke finds the method by its name string, so renaming playerPosition stops this
		// delayed call.
		Invoke ("playerPosition",0.2F);
	}

	void Awake()
	{
		blockOut.SetActive (true);
	}
	private void playerPosition()
	{
		
		setPlayerPosition (currentLevel);
		blockOut.SetActive (false);
	}
	private void showHideLevelItems(int num)
	{
		for (int i = 0; i < levelItems.Length; i++)
		{
			if(i == num)
			{
				levelItems [i].SetActive (true);
			}
			else
			{
				Destroy(levelItems [i]);
			}
		}

	}
	private void setPlayerPosition(int num)
	{
		for (int i = 0; i < playerPositions.Length; i++)
		{
			if(i == num)
			{
				playerHolder.transform.GetChild (0).gameObject.transform.position =  playerPositions [i].transform.position;
				playerHolder.transform.GetChild (0).gameObject.transform.rotation =  playerPositions [i].transform.rotation;
			}
			else
			{
				playerPositions [i].SetActive (false);
			}
		}
	}
}
