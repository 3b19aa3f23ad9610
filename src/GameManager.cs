using UnityEngine;

/// <summary>
/// Holds the move target for each level.
/// </summary>
public class GameManager : MonoBehaviour 
{	
	/// <summary>
	/// Indexed by level number starting at 0, as given by InGameMenu.GetLevelNumber.
	/// </summary>
	public int[] targetScores;		// amount of star targets each level
	
	void Start()
	{
		//persists between levels
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void NewScores(int amount)
	{
		targetScores = new int[amount];
	}
}
