/*
 * Moves one coloured character across a grid of tiles in response to mouse clicks. When this
 * character is the one chosen in CharacterSelector and no walk or menu is active, a click on a
 * free tile of its colour or of the All layer asks TileControl.GetPath for a route. Update then
 * walks the route node by node, easing position and rotation toward each node, while Move raycasts
 * down every frame to find the tile underfoot and messages tiles on leaving and arriving.
 * CharacterSelector.canSelect stays false during a walk and is set true again when the route runs
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControl : MonoBehaviour 
{	
	/// <summary>
	/// Shared by all characters and reset by each character's Start, so it counts the steps of
	/// every character in the level; InGameMenu reads it for the star rating.
	/// </summary>
	public static int movesMade = 0;

	public TileControl.Layers CharacterColour;

	public GameObject lastTile;

	/// <summary>
	/// Physics layers 8 to 11; Move and CheckForTiles only hit colliders on these layers.
	/// </summary>
	private int tileMask = 1<<8 | 1<<9 | 1<<10 | 1<<11;

	private Vector3 targetPos;
	private Quaternion targetRot;

	private List<TileControl.PathNode> path;

	private static Vector3 cameraOffest = new Vector3(-20f, 28f, -20f);
	void Start () 
	{
		movesMade = 0;
		targetPos = this.gameObject.transform.position;
		targetRot = Quaternion.LookRotation(Vector3.forward);
	}
	
	void Update () 
	{
		// Read before Move and CheckForTiles can set a path, so a click starts the walk only on
		// the next frame, and clicks are not handled while a route is being walked.
		bool pathExists = (path != null);
		Move();
		
		this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, targetPos, 10 * Time.deltaTime);
		
		this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, targetRot, 10 * Time.deltaTime);
		
		if (!pathExists && !InGameMenu.inMenu && CharacterSelector.currentCharacter == CharacterColour)
		{
			CheckForTiles ();
		}

		if (pathExists) 
		{
			// On the first frame of a walk the character already stands on targetPos, so the first
			// node is taken at once.
			if (Vector3.Distance(this.gameObject.transform.position, targetPos) < 0.1f) 
			{
				this.gameObject.transform.position = targetPos;
				this.gameObject.transform.rotation = targetRot;
				
				if (path.Count > 0) 
				{
					TileControl.PathNode next = path [0];
					path.RemoveAt (0);
					
					// Grid cells are three world units apart and height is fixed at 0; node (2, 5)
					// gives (6, 0, 15).
					targetPos = new Vector3(next.x * 3, 0, next.y * 3);
					targetRot = Quaternion.LookRotation(targetPos - this.gameObject.transform.position);
					
					Move();

					AudioFactory.playCharacterMove(CharacterColour == TileControl.Layers.Red ? 1 : CharacterColour == TileControl.Layers.Green ? 2 : 3);

					// Counted only while nodes remain after the pop, so a route of 4 nodes adds 3
					// moves.
					if(path.Count > 0)
						movesMade++;
					}
				else 
				{
					path = null;
					CharacterSelector.canSelect = true;		
					StopMoveSound();
				}
			}
		}
	}

	private void Move()
	{
		RaycastHit hit;
        // Starts one unit above the character and casts down up to 100 units, so the tile
        // underfoot is found even when the character stands on its surface.
        if(Physics.Raycast(new Vector3(this.gameObject.transform.position.x,
                                            this.gameObject.transform.position.y + 1,
                                            this.gameObject.transform.position.z),
            Vector3.down, out hit, 100, tileMask))
		{
			// When the tile underfoot changes, the old tile's group gets ResetLayer and the old
			// tile gets LeftLayer.
			if(lastTile != null && lastTile != hit.collider.gameObject)
			{
				lastTile.transform.parent.BroadcastMessage("ResetLayer");
				lastTile.SendMessage("LeftLayer", CharacterColour, SendMessageOptions.DontRequireReceiver);
			}
			// set current
			lastTile = hit.collider.gameObject;
			// setting to all
			if(lastTile.GetComponent<TileControl>().CurrentLayer != TileControl.Layers.All)
			{
				// A character whose parent is named Level does not turn the tile group to All.
				if(transform.parent.name != "Level")
				{
					lastTile.transform.parent.BroadcastMessage("ChangeLayer", TileControl.Layers.All);
				}
			}

			lastTile.SendMessage("ArivedLayer", CharacterColour, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void CheckForTiles()
	{
		Move();

		if (Input.GetMouseButtonDown(0)) 
		{
			Vector3 screenPos = Vector3.zero;
			Ray ray = CameraControl.instance.currentCam.ScreenPointToRay( Input.mousePosition);
			// used to determine which camera the input is currently on
			bool all, r, g, b;
			all = r = g = b = false;

			// get the current mouse position and the current camera render area then check if the mouse
			// is on that area
			screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// In split view, if the click lies in none of the three viewports, the ray made from
			// currentCam above is kept.
			if(CameraControl.instance.currentCam == CameraControl.instance.All){
				all = CameraControl.instance.All.pixelRect.Contains(screenPos);
			}else
			{
				r = CameraControl.instance.Red.pixelRect.Contains(screenPos);
				g = CameraControl.instance.Green.pixelRect.Contains(screenPos);
				b = CameraControl.instance.Blue.pixelRect.Contains(screenPos);
			}
			
			// get the ray for which camera the 
			if(all)
			{
				ray = CameraControl.instance.All.ScreenPointToRay(Input.mousePosition);
			}
			else if(r)
			{
				ray = CameraControl.instance.Red.ScreenPointToRay(Input.mousePosition);
			}
			else if(g)
			{
				ray = CameraControl.instance.Green.ScreenPointToRay(Input.mousePosition);
			}
			else if(b)
			{
				ray = CameraControl.instance.Blue.ScreenPointToRay(Input.mousePosition);
			}

			RaycastHit hit;
	
			if (Physics.Raycast(ray, out hit, 100f, tileMask)) 
			{
				GameObject tile = hit.collider.gameObject;
				TileControl clickTile = tile.GetComponent<TileControl>();
				TileControl lastTileControl = lastTile.GetComponent<TileControl>();
				
				// The target must be empty and of this character's colour or All; the route is
				// asked for from the tile underfoot.
				if (clickTile != null && clickTile.occupier == null) 
				{						
					if(clickTile.CurrentLayer == CharacterColour || clickTile.CurrentLayer == TileControl.Layers.All)
					{
						if(lastTileControl != null)
						{ 
							path = TileControl.GetPath(lastTileControl.x, lastTileControl.y, clickTile.x, clickTile.y, CharacterColour);
							
							if (path != null) 
							{
								StartMoveSound();								
								CharacterSelector.canSelect = false;

								// Occupancy moves to the target as soon as a route is found,
								// before the walk, so another character's click on that tile is
								// refused meanwhile.
								clickTile.occupier = this.gameObject;
								lastTileControl.occupier = null;
								
							}
						}
					}
				}
			}
		}
	}
	
	public void StartMoveSound()
	{
		// Clears the selection, so no character answers clicks until one is selected again, and
		// CharacterSelector hides its box once selection is allowed.
		CharacterSelector.currentCharacter = TileControl.Layers.None;
	}
	
	public void StopMoveSound()
	{

	}
}
