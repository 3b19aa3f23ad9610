/*
 * Lets the player pick which character to move by clicking the tile it stands on. While canSelect
 * is true, Update shows or hides a shared selection box, casts a ray through whichever camera
 * viewport holds the mouse, and, if the hit tile has an occupier on one of the character layers,
 * stores that colour in currentCharacter and moves the box onto the tile. CharacterControl reads
 * currentCharacter to decide which character answers clicks, and clears it and canSelect while a
 * character walks.
 */
using UnityEngine;

public class CharacterSelector : MonoBehaviour 
{
	
	/// <summary>
	/// Set false by CharacterControl for the length of a walk; Update does nothing meanwhile, so
	/// the box keeps its last state.
	/// </summary>
	public static bool canSelect = true;
	
	public static TileControl.Layers currentCharacter;
	private float menuPosX;
	private float menuPosY;
	private bool red, green, blue;	
	
	public Texture2D ring, redDot, greenDot, blueDot, cross;
	
	public static GameObject selectionBox;
	
	void Start () 
	{
		currentCharacter = TileControl.Layers.None;
		// a level left in the middle of a walk would else keep selection off
		canSelect = true;
	}
	
	void Update () 
	{
		//controls the display of the selection box
		if(canSelect)
		{
			
			if(selectionBox == null)
			{
                // Loaded from Resources when missing and placed at x 100 until a character is
                // chosen.
                selectionBox = Instantiate(Resources.Load("SelectionBox"), new Vector3(100, 0, 0), Quaternion.identity) as GameObject;
			}
			
			//if the selection box is active
			if(currentCharacter != TileControl.Layers.None)
			{
				if(!selectionBox.activeInHierarchy)
				{
					selectionBox.SetActive(true);
				}
			}
			else 
			{
				//if not active
				if(selectionBox.activeInHierarchy)
				{
					selectionBox.SetActive(false);
				}
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				menuPosX = Input.mousePosition.x;
				menuPosY = Input.mousePosition.y;
				
				RaycastHit hit;
				
				bool all, r, g, b;
				all = r = g = b = false;
				
				Ray ray;
				
				// Without a CameraControl in the scene the main camera is used.
				if(CameraControl.instance == null)
				{
					ray = Camera.main.ScreenPointToRay( Input.mousePosition);
				}
				else
				{
					Vector2 screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					
					ray = CameraControl.instance.currentCam.ScreenPointToRay( Input.mousePosition);
					
					if(CameraControl.instance.currentCam == CameraControl.instance.All){
						all = CameraControl.instance.All.pixelRect.Contains(screenPos);
					}else
					{
						r = CameraControl.instance.Red.pixelRect.Contains(screenPos);
						g = CameraControl.instance.Green.pixelRect.Contains(screenPos);
						b = CameraControl.instance.Blue.pixelRect.Contains(screenPos);
					}
					// Picks the camera whose viewport holds the mouse; in split view with no
					// viewport matching, the currentCam ray is kept.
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
				}
				
				int tileMask = (1<<LayerMask.NameToLayer("Red"))
					| (1<<LayerMask.NameToLayer("Green"))
						| (1<<LayerMask.NameToLayer("Blue"))
						| (1<<LayerMask.NameToLayer("All"));
				
				// Only colliders tagged Tile within 100 units count; a click on an empty tile
				// leaves currentCharacter and the box as they were.
				if (Physics.Raycast(ray, out hit, 100f, tileMask) && hit.collider.tag == "Tile") 
				{	
					GameObject selectedCharacter = null;
					if(hit.collider.gameObject.GetComponent<TileControl>())
					{
						selectedCharacter = hit.collider.gameObject.GetComponent<TileControl>().occupier;
					}
					
					if(selectedCharacter != null)
					{
						
						// An occupier on none of the three character layers leaves
						// currentCharacter unchanged but still moves the box.
						if(selectedCharacter.layer == LayerMask.NameToLayer("RedCharacter"))
						{
							currentCharacter = TileControl.Layers.Red;
						}
						if(selectedCharacter.layer == LayerMask.NameToLayer("GreenCharacter"))
						{
							currentCharacter = TileControl.Layers.Green;
						}
						if(selectedCharacter.layer == LayerMask.NameToLayer("BlueCharacter"))
						{
							currentCharacter = TileControl.Layers.Blue;
						}
						
						selectionBox.transform.position = hit.collider.gameObject.transform.position;
					}					
				}
			}			
		}	
	}	
}
