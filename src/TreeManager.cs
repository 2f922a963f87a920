/*
 * Handles a choppable tree whose treeHealth is lowered from outside, showing it on a slider while
 * the player is inside its trigger. When health reaches zero, Update adds a Rigidbody so the tree
 * falls under gravity, updates CounterManager's tree count, hides the slider and starts a
 * coroutine that destroys the tree ten seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreeManager : MonoBehaviour
{
    public TreeManager instance;
    public int treeHealth = 5;
    public Slider healthVal;
    public GameObject thisTree;
    public bool isFallen;
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        thisTree = transform.gameObject;
    }
    void OnTriggerExit(Collider collider)
    {
        if (collider.transform.CompareTag("Player"))
        {
            healthVal.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.CompareTag("Player"))
        {
            healthVal.value = instance.treeHealth;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // isFallen is set in the same frame, so the Rigidbody, counter and coroutine happen only
        // once.
        if(treeHealth <= 0 && !isFallen)
        {
            // The tree has no Rigidbody until this point; adding one with gravity and a small
            // forward impulse makes it topple.
            Rigidbody rg = thisTree.AddComponent<Rigidbody>();
            rg.mass = 10;
            rg.isKinematic = false;
            rg.useGravity = true;
            rg.AddForce(Vector3.forward, ForceMode.Impulse);
            CounterManager.treeCounter++;
            CounterManager.instance.TreeDownCounter();
            StartCoroutine(destroyTree());
            isFallen = true;
            healthVal.gameObject.SetActive(false);
        }

    }

    IEnumerator destroyTree()
    {

        // Gives the fall time to play out before the object is removed.
        yield return new WaitForSeconds(10f);
        Destroy(thisTree);
    }
}
