/*
 * Runs a shop screen for four purchasable objects. On load it reads each object's owned flag and
 * the player's cash from PlayerPrefs, then shows either a buy or a play button for each object. A
 * buy method charges the price, saves the new cash and flag, and reruns Start so the label and all
 * four button sets refresh from the saved values. When cash is short, the object holder is swapped
 * for an out-of-cash panel until backToSelection restores it.
 */
using UnityEngine;
using UnityEngine.UI;



public class ObjectLockManager : MonoBehaviour
{

    public Text plyerCash;
    public GameObject outOfCash;

    public GameObject ObjectHolder;
   
    /// <summary>
    /// Owned flags shared through static storage. Despite the names, 0 means locked and 1 or more
    /// means bought, which is what the unlock methods test. They are filled in Awake so they are
    /// ready before Start reads them.
    /// </summary>
    public static int ObjectOneIsLocked;
    public static int ObjectTwoIsLocked;
    public static int ObjectThreeIsLocked;
    public static int ObjectFourIsLocked;
    
    public int ObjectOnePrice;
    public int ObjectTwoPrice;
    public int ObjectThirdPrice;
    public int ObjectFourPrice;
    public GameObject buyBTN1;
    public GameObject playBTN1;
    public GameObject priceBTN1;

    public GameObject buyBTN2;
    public GameObject playBTN2;
    public GameObject priceBTN2;

    public GameObject buyBTN3;
    public GameObject playBTN3;
    public GameObject priceBTN3;

    public GameObject buyBTN4;
    public GameObject playBTN4;
    public GameObject priceBTN4;


    public GameObject fuzi;
    public GameObject changmao;

    public int cash;

    void Awake()
    {
        // Writing 1 to this key on every load makes the first object always count as bought,
        // whatever was saved before.
        PlayerPrefs.SetInt("firstLocked", 1); //1 means object is already bought and 0 means locked
        ObjectOneIsLocked = PlayerPrefs.GetInt("firstLocked");
        // Keys never written read back as 0, so objects two to four start locked until bought.
        ObjectTwoIsLocked = PlayerPrefs.GetInt("secondLocked");
        ObjectThreeIsLocked = PlayerPrefs.GetInt("thirdLocked");
        ObjectFourIsLocked = PlayerPrefs.GetInt("forthLocked");
    }

    void Start()
    {
        cash = PlayerPrefs.GetInt("playerCash");
        Showcash();
        unlockFirstObject();
        unlockSecondObject();
        unlockThirdObject();
        unlockFourthObject();
        Debug.Log("1: " + ObjectOneIsLocked + " 2:" + ObjectTwoIsLocked + " 3: " + ObjectThreeIsLocked + " 4: " + ObjectFourIsLocked);
    }

    void Update()
    {
    }

    void Showcash()
    {
        // Concatenating with an empty string turns the int into its decimal text, so 2500 shows as
        // "2500".
        plyerCash.text = string.Empty + cash;
    }

    public void getcash() {
        // Sets state 2 on the shared UIData instance before asking it to show an ad. Cash is not
        // added here but in successgetcash.
        UIData._Instance.guanggaostate = 2;
        UIData._Instance.ShowAdXX() ;

    }

    public void successgetcash() {
        // Adds a fixed 2000 and saves at once, so 500 becomes 2500 both on screen and in
        // PlayerPrefs.
        cash +=2000;
        PlayerPrefs.SetInt("playerCash",cash);
        Showcash();
    }

    void ShowOutOfCash()
    {
        ObjectHolder.SetActive(false);
        outOfCash.SetActive(true);
    }

    public void backToSelection()
    {
        // Reactivates the objects that BuyObjectTwo or BuyObjectThree hide when cash runs short.
        changmao.SetActive(true);
        fuzi.SetActive(true);
        ObjectHolder.SetActive(true);
        outOfCash.SetActive(false);
    }

    public void unlockFirstObject()
    {
        // A value of 0 shows the buy button, and 1 or above hides buy and price and shows play. A
        // negative value matches neither branch and leaves the buttons as they were.
        if (ObjectOneIsLocked == 0)
        {
            buyBTN1.SetActive(true);
            playBTN1.SetActive(false);
        }
        else if (ObjectOneIsLocked >= 1)
        {
            buyBTN1.SetActive(false);
            priceBTN1.SetActive(false);
            playBTN1.SetActive(true);
        }
    }

    public void unlockSecondObject()
    {
        if (ObjectTwoIsLocked == 0)
        {
            buyBTN2.SetActive(true);
            playBTN2.SetActive(false);
        }
        else if (ObjectTwoIsLocked >= 1)
        {
            buyBTN2.SetActive(false);
            priceBTN2.SetActive(false);
            playBTN2.SetActive(true);
        }
    }

    public void unlockThirdObject()
    {
        if (ObjectThreeIsLocked == 0)
        {
            buyBTN3.SetActive(true);
            playBTN3.SetActive(false);
        }
        else if (ObjectThreeIsLocked >= 1)
        {
            buyBTN3.SetActive(false);
            priceBTN3.SetActive(false);
            playBTN3.SetActive(true);
        }
    }

    public void unlockFourthObject()
    {
        if (ObjectFourIsLocked == 0)
        {
            buyBTN4.SetActive(true);
            playBTN4.SetActive(false);
        }
        else if (ObjectFourIsLocked >= 1)
        {
            buyBTN4.SetActive(false);
            priceBTN4.SetActive(false);
            playBTN4.SetActive(true);
        }
    }


    public void BuyObjectOne()
    {
        // The two branches cover every value, so exactly one runs. For example, cash 5000 with
        // price 3000 leaves 2000, saves it, marks the object bought, and reruns Start, which
        // reloads 2000 and swaps buy for play.
        if (cash < ObjectOnePrice)
        {
            ShowOutOfCash();
        }
        else if (cash >= ObjectOnePrice)
        {
            cash -= ObjectOnePrice;
            PlayerPrefs.SetInt("playerCash", cash);
            ObjectOneIsLocked = 1;
            PlayerPrefs.SetInt("firstLocked", ObjectOneIsLocked);
            // Start rereads cash from PlayerPrefs, so the save above must come first or the charge
            // would be undone.
            Start();
        }
    }
    public void BuyObjectTwo()
    {
        if (cash < ObjectTwoPrice)
        {
            changmao.SetActive(false);
            ShowOutOfCash();

        }
        else if (cash >= ObjectTwoPrice)
        {
            cash -= ObjectTwoPrice;
            PlayerPrefs.SetInt("playerCash", cash);
            ObjectTwoIsLocked = 1;
            PlayerPrefs.SetInt("secondLocked", ObjectTwoIsLocked);
            // Only purchases two and three show an ad after a successful buy.
            UIData._Instance.ShowAd() ;
            Start();
        }
    }
    public void BuyObjectThree()
    {
        if (cash < ObjectThirdPrice)
        {
            fuzi.SetActive(false);
            ShowOutOfCash();

        }
        else if (cash >= ObjectThirdPrice)
        {
            cash -= ObjectThirdPrice;
            PlayerPrefs.SetInt("playerCash", cash);
            ObjectThreeIsLocked = 1;
            PlayerPrefs.SetInt("thirdLocked", ObjectThreeIsLocked);
            UIData._Instance.ShowAd() ;
            Start();
        }
    }
    public void BuyObjectFour()
    {
        if (cash < ObjectFourPrice)
        {
            ShowOutOfCash();

        }
        else if (cash >= ObjectFourPrice)
        {
            cash -= ObjectFourPrice;
            PlayerPrefs.SetInt("playerCash", cash);
            ObjectFourIsLocked = 1;
            // The key "forthLocked" matches the spelling Awake reads; changing one without the
            // other would stop this purchase from persisting.
            PlayerPrefs.SetInt("forthLocked", ObjectFourIsLocked);
            Start();
        }
    }
}
