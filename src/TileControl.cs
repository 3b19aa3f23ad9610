using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A tile of the level: its colour, the character that stands on it or has claimed it, and the
/// paths over the tiles.
/// </summary>
public class TileControl : MonoBehaviour 
{
	// the tile colours, on the physics layers of the same names; None is no character selected
	public enum Layers {Red, Green, Blue, All, None};

	// a cell of the level
	public class PathNode
	{
		public int x, y;

		public PathNode(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public Layers CurrentLayer;

	public GameObject occupier;

	public int x, y;

	private Layers startLayer;

	void Start () 
	{
		// tiles stand 3 units apart
		x = (int)(transform.position.x / 3);
		y = (int)(transform.position.z / 3);

		startLayer = CurrentLayer;
	}

	public void ChangeLayer(Layers layer)
	{
		CurrentLayer = layer;

		// the physics layer follows, so the masked raycasts find the tile by its colour
		gameObject.layer = LayerMask.NameToLayer(layer.ToString());
	}

	public void ResetLayer()
	{
		ChangeLayer(startLayer);
	}

	// shortest path over free tiles of the colour or All, from the start to the end, both included; null if none
	public static List<PathNode> GetPath(int startX, int startY, int endX, int endY, Layers colour)
	{
		// the tiles of the loaded level by cell
		Dictionary<string, TileControl> tiles = new Dictionary<string, TileControl>();
		foreach(GameObject tile in GameObject.FindGameObjectsWithTag("Tile"))
		{
			TileControl control = tile.GetComponent<TileControl>();
			tiles[control.x + " " + control.y] = control;
		}

		// breadth first from the start, keeping where each cell was reached from
		Dictionary<string, PathNode> cameFrom = new Dictionary<string, PathNode>();
		Queue<PathNode> open = new Queue<PathNode>();
		cameFrom[startX + " " + startY] = null;
		open.Enqueue(new PathNode(startX, startY));

		int[] stepX = {1, -1, 0, 0};
		int[] stepY = {0, 0, 1, -1};

		while(open.Count > 0)
		{
			PathNode node = open.Dequeue();

			if(node.x == endX && node.y == endY)
			{
				// walk back to the start
				List<PathNode> path = new List<PathNode>();
				for(PathNode step = node; step != null; step = cameFrom[step.x + " " + step.y])
				{
					path.Insert(0, step);
				}
				return path;
			}

			for(int i = 0; i < 4; i++)
			{
				PathNode next = new PathNode(node.x + stepX[i], node.y + stepY[i]);
				string key = next.x + " " + next.y;
				TileControl tile;

				if(!cameFrom.ContainsKey(key) && tiles.TryGetValue(key, out tile) && tile.occupier == null
					&& (tile.CurrentLayer == colour || tile.CurrentLayer == Layers.All))
				{
					cameFrom[key] = node;
					open.Enqueue(next);
				}
			}
		}
		return null;
	}
}
