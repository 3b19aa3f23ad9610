using UnityEngine;

/// <summary>
/// Moves the three follow cameras and the group camera each frame, and switches between the shared
/// view and the split view.
/// </summary>
public class CameraControl : MonoBehaviour {
	
	public static CameraControl instance;

	public Camera All, Red, Green, Blue;
	public Camera currentCam;

	public GameObject[] players = new GameObject[3];	
	public GameObject redChar, greenChar, blueChar;
	
	// Use this for initialization
	void Start () {
		// Set in Start, so other scripts that read instance before this Start has run will see
		// null.
		instance = this;

		// Each camera is found by tag, so every scene needs exactly these four tagged cameras.
		All = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		Red = GameObject.FindGameObjectWithTag ("RedCam").camera;
		Green = GameObject.FindGameObjectWithTag ("GreenCam").camera;
		Blue = GameObject.FindGameObjectWithTag ("BlueCam").camera;
		
		// change camera to All View
		ChangeCamera (layerToLookAt.All);
		
		// get all the player objects
		players = GameObject.FindGameObjectsWithTag ("Player");
		
		// used to find all the players position
		for (int i = 0; i < players.Length; i++) 
		{
			// Characters are told apart by their physics layer, not by name or order; a player on
			// none of these layers is ignored.
			if(players[i].layer == LayerMask.NameToLayer("RedCharacter"))
			{
				redChar = players[i];
			}
			if(players[i].layer == LayerMask.NameToLayer("GreenCharacter"))
			{
				greenChar = players[i];
			}
			if(players[i].layer == LayerMask.NameToLayer("BlueCharacter"))
			{
				blueChar = players[i];
			}
		}
	}
	
	void Update () 
	{		
		// have all the follow cameras follow the desired character
		Red.transform.position = new Vector3 (redChar.transform.position.x - 30, redChar.transform.position.y + 45, redChar.transform.position.z - 30);
		Green.transform.position = new Vector3(greenChar.transform.position.x - 30, greenChar.transform.position.y + 45, greenChar.transform.position.z - 30);
		Blue.transform.position = new Vector3 (blueChar.transform.position.x - 30, blueChar.transform.position.y + 45, blueChar.transform.position.z - 30);

		//Set Position of Group Camera.
		float[] zPositions = new float[]{redChar.transform.position.z, greenChar.transform.position.z, blueChar.transform.position.z};
		
		// The group camera aims at the centre of the box around all three characters, not at their
		// average position.
		float fMaxZ = Mathf.Max (zPositions);
		float fMinZ = Mathf.Min (zPositions);
		
		float[] xPositions = new float[]{redChar.transform.position.x, greenChar.transform.position.x, blueChar.transform.position.x};
		
		float fMaxX = Mathf.Max (xPositions);
		float fMinX = Mathf.Min (xPositions);
		
		// Midpoint of the extremes, e.g. x of 3, 9 and 21 gives (21 - 3) / 2 + 3 = 12.
		float fMidX = ((fMaxX - fMinX) / 2) + fMinX;
		float fMidZ = (((fMaxZ - fMinZ) / 2) + fMinZ);
		
		// Height follows the red character only.
		All.transform.position = new Vector3(fMidX - 30, redChar.transform.position.y + 45, fMidZ - 30);
	}
	
	// used to change the camera to
	void ChangeCamera(layerToLookAt layer)
	{
		// enables the main view, disables the player cameras and sets current cam
		if(layer == layerToLookAt.All)
		{
			All.enabled = true;
			Red.enabled = false;
			Green.enabled = false;
			Blue.enabled = false;
			currentCam = All;
		}
		
		// sets the three player cameras to active and disables the main view
		if(layer == layerToLookAt.Split)
		{
			All.enabled = false;
			Red.enabled = true;
			Green.enabled = true;
			Blue.enabled = true;
			currentCam = Red;
		}
	}
	
	// gui options group
	void OnGUI()
	{
		// the button used to change camera, checks which one is on and swaps over
		if(GUI.Button (new Rect (Screen.width / 2 - Screen.width / 15, 0, (Screen.width / 15) * 2, Screen.height / 10), "Change view"))
		{
			// Split mode always sets currentCam to Red, so comparing with All and Red is enough to
			// toggle.
			if(currentCam == All)
			{
				ChangeCamera(layerToLookAt.Split);
			}
			else if(currentCam == Red)
			{
				ChangeCamera(layerToLookAt.All );
			}
		}
	}
	
	// enum to set the desired layer of camera to use
	public enum layerToLookAt{Red, Green, Blue, All, Split};
}
