/*
 * Counts felled trees, broken stones and killed enemies in static fields and compares them with
 * per-level targets, refreshing three labels. counterCompleted turns true once all three counts
 * reach the targets of PlayerPositionManager.currentLevel. Awake zeroes the counts, so each scene
 * holding this component starts from nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CounterManager : MonoBehaviour
{
    public static CounterManager instance;
    public static int treeCounter;
    public static int stoneCounter;
    public static int enemyCounter;
    public static bool counterCompleted;

    /// <summary>
    /// Targets per level, indexed by PlayerPositionManager.currentLevel.
    /// </summary>
    public int[] treeTargets = { 2, 2, 0, 0, 0, 0, 0, 0, 0 };
    public int[] stoneTargets = { 0, 2, 0, 0, 0, 0, 0, 0, 0 };
    public int[] enemyTargets = { 0, 0, 1, 2, 0, 2, 2, 3, 3 };

    public Text treeText;
    public Text stoneText;
    public Text enemyText;

    void Awake()
    {
        instance = this;
        treeCounter = 0;
        stoneCounter = 0;
        enemyCounter = 0;
        counterCompleted = false;
    }

    void Start()
    {
        // A level with no targets is complete from the start.
        TreeDownCounter();
    }

    public void TreeDownCounter()
    {
        int level = PlayerPositionManager.currentLevel;
        treeText.text = treeCounter + "/" + treeTargets[level];
        stoneText.text = stoneCounter + "/" + stoneTargets[level];
        enemyText.text = enemyCounter + "/" + enemyTargets[level];
        // With level 2's targets of 0, 0 and 1, the level completes after the first kill.
        if (treeCounter >= treeTargets[level] && stoneCounter >= stoneTargets[level] && enemyCounter >= enemyTargets[level])
        {
            counterCompleted = true;
        }
    }
}
