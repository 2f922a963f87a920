/*
 * Applies one hit per swing when the sword's trigger touches something. The static swing flag on
 * RPGCharacterController gates each hit, and whichever branch runs clears it, so the first
 * collider touched uses up the swing. Trees and stones show their first child, reveal their health
 * slider and lose one point on both slider and health. Enemies take 30 damage through
 * CharacterStats.
 */
using RPGCharacterAnims;
using UnityEngine;

public class SwordAttack : MonoBehaviour
{
    private Vector3 fwd;
    private RaycastHit hit;

    // Use this for initialization
    private void Start() { }

    // Update is called once per frame
    private void Update() { }

    public void SwordAttacking()
    {
    }

    public void OnTriggerEnter(Collider col)
    {
        // The flag is tested on every branch, so once one branch clears it the later checks in
        // this call do nothing.
        if (col.transform.CompareTag("Tree") & RPGCharacterController.cuttingTree)
        {
            col.gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
            RPGCharacterController.cuttingTree = false;
            var treeMan = col.GetComponent<Collider>().gameObject.GetComponent<TreeManager>();
            treeMan.healthVal.gameObject.SetActive(true);
            treeMan.healthVal.value--;
            treeMan.treeHealth--;
        }

        if (col.transform.CompareTag("Stone") & RPGCharacterController.cuttingTree)
        {
            col.gameObject.transform.GetChild(0).transform.gameObject.SetActive(true);
            RPGCharacterController.cuttingTree = false;
            var mineMan = col.GetComponent<Collider>().gameObject.GetComponent<StoneManager>();
            mineMan.healthVal.gameObject.SetActive(true);
            mineMan.healthVal.value--;
            mineMan.stoneHealth--;
        }

        if (col.transform.CompareTag("Enemy") & RPGCharacterController.cuttingTree)
        {
            RPGCharacterController.cuttingTree = false;
            col.gameObject.GetComponent<CharacterStats>().TakeDamage(30f);
        }
        else if (RPGCharacterController.cuttingTree & col.transform.tag != "Stone" &
                 col.transform.tag != "Tree" & col.transform.tag != "Enemy")
        {
            // A collider with any other tag still uses up the swing, so it cannot carry over to
            // the next thing touched.
            RPGCharacterController.cuttingTree = false;
        }
    }

    public void DeactivateParticle() { }
}
