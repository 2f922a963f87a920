/*
 * Drives the player's mission flow: on start it shows the counter panels and camp that fit the
 * current level, then reacts to trigger colliders by tag. Pickups and destination markers set the
 * shared DestinationManager.destbool flag, several only once CounterManager.counterCompleted is
 * true. Climb triggers swap the player for a separate climbing object. Entering a NewDest trigger
 * either schedules levelComplete on the GameManager after three seconds or shows a reminder that
 * OnTriggerExit hides again.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameManager mGameManager;

    public GameObject ClimbingObject;

    public GameObject ClimbingDownObject;

    public GameObject camp;
    public GameObject TreeCounterPanel;
    public GameObject StoneCounterPanel;
    public GameObject enemyCounterPanel;

    public Text missionText;

    public Image pickupTransmission;
    public Image pickupKnife;

    public GameObject Panel;
    public bool panelbool;
    // Start is called before the first frame update
    void Start()
    {
        missionText.gameObject.SetActive(false);
        mGameManager = FindObjectOfType<GameManager>();
        MissionsThings(PlayerPositionManager.currentLevel);
    }

    /// <summary>
    /// Level 4 and any level outside 0 to 8 change nothing. Panels not named in a case keep
    /// whatever state the scene gave them.
    /// </summary>
    void MissionsThings(int levelNum)
    {
        switch (levelNum)
        {
            case 0:
                TreeCounterPanel.SetActive(true);
                Panel.SetActive(false);
                camp.SetActive(false);
                break;
            case 1:
                TreeCounterPanel.SetActive(true);
                StoneCounterPanel.SetActive(true);
                camp.SetActive(false);
                break;
            case 2:
                enemyCounterPanel.SetActive(true);
                camp.SetActive(true);
                break;
            case 3:
                enemyCounterPanel.SetActive(true);
                camp.SetActive(true);
                break;
            case 4:
                break;
            case 5:
                Panel.SetActive(true);
                enemyCounterPanel.SetActive(true);
                break;
            case 6:
                Panel.SetActive(true);
                enemyCounterPanel.SetActive(true);
                break;
            case 7:
                Panel.SetActive(true);
                enemyCounterPanel.SetActive(true);
                break;
            case 8:
                Panel.SetActive(true);
                enemyCounterPanel.SetActive(true);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each tag is tested with its own if rather than else-if, so every matching block runs.
    /// Markers gated by counterCompleted are not destroyed while the task is unfinished, so
    /// entering them again later still works.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        //knife pickup
        if (col.transform.CompareTag("pickupKnife"))
        {
            pickupKnife.gameObject.SetActive(true);
            // PanelActivator is named as a string, so renaming that method breaks this call
            // without a compile error.
            Invoke("PanelActivator", 2f);

            WeaponManager.instance.KnifeUnlocked();
            Destroy(col.transform.gameObject);
        }
        //destination sign spot next level
        if (col.transform.CompareTag("Destination"))
        {
            DestinationManager.destbool = true;
            Destroy(col.transform.gameObject);
        }
        //destination sign spot next level
        if (col.transform.CompareTag("Finish")&& CounterManager.counterCompleted)
        {
            DestinationManager.destbool = true;
            Destroy(col.transform.gameObject);            
        }
        //destination sign spot next level
        if (col.transform.CompareTag("Found")&& CounterManager.counterCompleted)
        {
            DestinationManager.destbool = true;
            pickupTransmission.gameObject.SetActive(true);
            Destroy(col.transform.gameObject);
         }
        //destinationt player teleporting level
        if (col.transform.CompareTag("ClimbUp") && CounterManager.counterCompleted)
        {
            ClimbingObject.SetActive(true);
            DestinationManager.destbool = true;
            // The player deactivates itself here and ClimbingObject takes over. Unlike most
            // markers, the ClimbUp collider is left in place.
            gameObject.SetActive(false);
        }
        //destination exit find make sure destination found active 
        if (col.transform.CompareTag("ClimbDown"))
        {
            Destroy(col.gameObject);
            ClimbingDownObject.SetActive(true);
            gameObject.SetActive(false);
        }
        //to continue mission after pickup
        if (col.transform.CompareTag("NewDest"))
        {
            MissionProgress();
        }
        
}

    private void nextDestActivator()
    {
    }

    public void OnTriggerExit(Collider col)
    {
        if (col.transform.CompareTag("NewDest"))
        {
            // Leaving the NewDest trigger hides whatever reminder MissionProgress showed.
            missionText.gameObject.SetActive(false);
        }
    }

    void PanelActivator()
    {
        if (PlayerPositionManager.currentLevel == 0)
        {
            DestinationManager.destbool = true;
        }
        // panelbool keeps Panel from being activated more than once per instance, even if the
        // knife trigger fires again.
        if (!panelbool)
        {
            panelbool = true;
            Panel.SetActive(true);
        }
    }



    void MissionProgress()
    {
        // The single | evaluates every comparison but gives the same result as ||. For level 3
        // with the counter done, this test fails and shows the reminder. The second test then
        // passes, activates the camp, hides the reminder and schedules levelComplete. An
        // unfinished task on any level ends with the reminder shown.
        if ((PlayerPositionManager.currentLevel == 0 |
            PlayerPositionManager.currentLevel == 2 |
            PlayerPositionManager.currentLevel == 6 |
            PlayerPositionManager.currentLevel == 7 |
            PlayerPositionManager.currentLevel == 8) &&
            CounterManager.counterCompleted)
        {
            Invoke("levelComplete", 3f);
            missionText.gameObject.SetActive(false);
        } else
        {
            missionText.gameObject.SetActive(true);
            missionText.text = "please complete your task to survive";
        }

        if ((PlayerPositionManager.currentLevel == 1 |
            PlayerPositionManager.currentLevel == 3 |
            PlayerPositionManager.currentLevel == 4 |
            PlayerPositionManager.currentLevel == 5) &&
            CounterManager.counterCompleted)
        {
            camp.SetActive(true);
            missionText.gameObject.SetActive(false);
            Invoke("levelComplete", 3f);
        } 
    }

    /// <summary>
    /// Reached only through Invoke by name, three seconds after MissionProgress finds the task
    /// done.
    /// </summary>
    void levelComplete()
    {
        mGameManager.levelComplete();
    }
}
