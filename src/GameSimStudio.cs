/*
 * Asset holding per-level time values and objective text, created from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu]
public class GameSimStudio : ScriptableObject {
	public static GameSimStudio instance;

	public int[] levelTimes;
	public string[] levelObjectives;
}
