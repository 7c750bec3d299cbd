using UnityEngine;

/// <summary>
/// What the player's reports to Play Games have reached, indexed by (int)Achievements, and the steps
/// still waiting to be reported for each achievement group.
/// </summary>
public class PlayerPreferences : MonoBehaviour {

	public bool[]	AchievementsReported = new bool[System.Enum.GetValues(typeof(Achievements)).Length];
	public int[]	AchievementStepsReported = new int[System.Enum.GetValues(typeof(Achievements)).Length];
	public int		GreenPeaceToUpdate;
	public int		HospitalToUpdate;
	public int		BrokenBlocksToUpdate;
	public int		FiremanToUpdate;
}
