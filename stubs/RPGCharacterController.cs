// Stand-in for the RPG character controller asset (RPGCharacterAnims): it keeps the weapon in hand and
// the player's health, and plays no animation. The host's swing command sets cuttingTree.
namespace RPGCharacterAnims
{
    public class RPGCharacterController : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// True while a swing is live; a strike clears it.
        /// </summary>
        public static bool cuttingTree;
        public int weapon;
        public int health = 100;

        public void weaponHandler(int weaponNumber) => weapon = weaponNumber;
        public void RelaxPlayer() => weapon = 0;
        public void DamageHealth(int damage) => health -= damage;
    }
}
