/*
 * Chooses which weapon the player's RPGCharacterController holds. Start picks unarmed or knife
 * from the current level, and MiddlePressed steps through knife, sword, spear and unarmed. Each
 * weapon method checks its ObjectLockManager flag and, when it isn't 1, hands off to the next
 * weapon in the chain, ending at Unweapon.
 */
using UnityEngine;
using RPGCharacterAnims;

public class WeaponManager : MonoBehaviour
{
    public int press;
    public  RPGCharacterController rpgController;
    public static WeaponManager instance;
    
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        rpgController = gameObject.GetComponent<RPGCharacterController>();

        // Levels 0, 2, 3, 4 and 8 start unarmed; every other level starts by trying the knife.
        if (PlayerPositionManager.currentLevel == 0 || PlayerPositionManager.currentLevel == 2 | PlayerPositionManager.currentLevel == 3 || PlayerPositionManager.currentLevel == 4 || PlayerPositionManager.currentLevel == 8)
        {
            Unweapon();
        }
        else
        {
            KnifeUnlocked();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Every case here is empty, so calling this has no effect.
    /// </summary>
    public void switchingWeapon(int weaponNum)
    {
        switch(weaponNum)
        {
            case 0:
                
                break;
            case 1:

                break;
            case 2:
                
                break;
        }
    }

    public void MiddlePressed()
    {
        // press counts presses within one cycle: 1 knife, 2 sword, 3 spear, 4 unarmed, after which
        // Unweapon resets it to 0.
        press++;
        if (press == 1)
        {
            KnifeUnlocked();
           
        }

        else if(press == 2)
        {
            SwordUnlocked();
        }

        else if (press == 3)
        {
            SpearUnlocked();
        }

        else if(press == 4)
        {
            Unweapon();
        }

        else if(press == 5)
        {
            press = 1;
        }
    }


    /// <summary>
    /// If the knife's flag is not 1, control falls through to sword, then spear, then Unweapon, so
    /// one call can end on any of them.
    /// </summary>
    public void KnifeUnlocked()
    {
        // press is set to 1 even when the chain ends on another weapon.
        press = 1;
        if (ObjectLockManager.ObjectOneIsLocked == 1)
        {
            rpgController.weaponHandler(9);

        }
        else
        {
            SwordUnlocked();
        }
    }

    public void SwordUnlocked()
    {
        if(ObjectLockManager.ObjectTwoIsLocked == 1)
        {
            rpgController.weaponHandler(11);
        }
        else
        {
            SpearUnlocked();
        }
    }

    public void SpearUnlocked()
    {
        if (ObjectLockManager.ObjectThreeIsLocked == 1)
        {
            rpgController.weaponHandler(19);
        }
        else
        {
            Unweapon();
        }
    }

    public void Unweapon()
    {
        rpgController.RelaxPlayer();
        // Resetting press makes the next MiddlePressed start again at the knife.
        press = 0;

    }
}
