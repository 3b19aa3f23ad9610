using UnityEngine;

/// <summary>
/// A goal tile: the level is won while Red, Green and Blue each stand on a goal tile.
/// </summary>
public class TileGoalControl : MonoBehaviour 
{
	public static bool win;

	// whether Red, Green and Blue stand on a goal tile
	private static bool[] arrived = new bool[3];

	void Start () 
	{
		// a new level starts unwon
		win = false;
		arrived = new bool[3];
	}

	// sent every frame by the character that stands on this tile
	public void ArivedLayer(TileControl.Layers colour)
	{
		arrived[(int)colour] = true;
		win = arrived[0] && arrived[1] && arrived[2];
	}

	public void LeftLayer(TileControl.Layers colour)
	{
		arrived[(int)colour] = false;
		win = false;
	}
}
