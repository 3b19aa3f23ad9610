/*
 * Runs the pause and level-complete menus. Escape toggles the static inMenu flag, which
 * CharacterControl reads to stop taking clicks, and arrow or A, S, D, F keys show a two second
 * hint to use the mouse. Once TileGoalControl.win is set, ShowWinMenu plays the victory sound,
 * reveals three stars one second apart, rated against GameManager.targetScores for this level, and
 * saves the move count under the level name when it ties or beats the stored best. Both menus load
 * the next level, the same level or the main menu scene.
 */
using UnityEngine;
 
public class InGameMenu : MonoBehaviour 
{	
	public static bool inMenu;
	
	public GUISkin skin;
	
	public GameManager manager;
	
	/// <summary>
	/// -1 means the stored best has not been read yet; a stored 0 means no best is recorded.
	/// </summary>
	private int lastBest = -1;
	
	public float showDontUseTheKeyboardUseTheMouse;	
	
	public Texture2D yellowStar, greyStar;
	
	private float winTime;
	/// <summary>
	/// Seconds between stars: star n shows once more than n times this has passed since the win.
	/// </summary>
	private float starPopTime = 1f;
	
	private int currentStar = 1;
	
	private bool showingStar1, showingStar2, showingStar3;
	
	private bool star1Sound, star2Sound, star3Sound;

	public void Start () 
	{
		inMenu = false;
	}
	
	public void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			inMenu = !inMenu;
		}
		
		if(Input.GetKeyDown(KeyCode.UpArrow) ||
			Input.GetKeyDown(KeyCode.DownArrow) ||
			Input.GetKeyDown(KeyCode.LeftArrow) ||
			Input.GetKeyDown(KeyCode.RightArrow) ||
			Input.GetKeyDown(KeyCode.A) ||
			Input.GetKeyDown(KeyCode.S) ||
			Input.GetKeyDown(KeyCode.D) ||
			Input.GetKeyDown(KeyCode.F))
			
		{
			// Keeps the hint label up until two seconds after the last such key.
			showDontUseTheKeyboardUseTheMouse = Time.time + 2;
		}
	}
		      
	public void OnGUI()
	{
		GUI.skin = skin;
		
		if(inMenu || TileGoalControl.win)
		{
			ShowMenu();
		}
		
		if(showDontUseTheKeyboardUseTheMouse > Time.time)
		{
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Use the mouse or touch the screen to direct the triplets to safty.");
		}
	}
	
	// method that determines what to show on the menu
	public void ShowMenu()
	{
		// if level is completed
		if(TileGoalControl.win)
		{
			ShowWinMenu();
		}
		else 
		{
			ShowNormalMenu();
		}
	}
	
	// displays the menu when the level is completed
	public void ShowWinMenu()
	{		
		// Runs once per win, since winTime is 0 only until it is first set here.
		if(winTime == 0)
		{
			winTime = Time.time;
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
			
			AudioFactory.playVictory();
		}
		
		if(lastBest == -1)
		{
			// Read once, so the buttons below compare against the best as it was when the level
			// was won.
			lastBest = PlayerPrefs.GetInt(Application.loadedLevelName + "Moves", 0);
		}		
		
		GUI.Box(new Rect(Screen.width / 8, Screen.height / 8,
		                 Screen.width - (Screen.width / 8) * 2,
		                 Screen.height - (Screen.height / 8) * 2), string.Empty);
		
		GUILayout.BeginArea(new Rect(Screen.width / 8, Screen.height / 8,
		                 Screen.width - (Screen.width / 8) * 2,
		                 Screen.height - (Screen.height / 8) * 2));
		
		GUILayout.Label("Congratulations! you finished " + Application.loadedLevelName);		
		GUILayout.Label("You finished in " + CharacterControl.movesMade + " moves.");		
		GUILayout.EndArea();
		
		if(Time.time > winTime + starPopTime && !showingStar1){
			showingStar1 = true;		
		}
		if(Time.time > winTime + starPopTime * 2 && !showingStar2){
			showingStar2 = true;
		}
		if(Time.time > winTime + starPopTime * 3 && !showingStar3){
			showingStar3 = true;
		}
		
		if(showingStar1)
		{
			// The first star is gold for any nonzero move count.
			if(CharacterControl.movesMade != 0)
			{
				if(!star1Sound){
					star1Sound = true;
					AudioFactory.playGoldStar(1);
				}
				
				// Stars are Screen.width / 12 wide, one centred mid-screen and one a tenth of the
				// width to each side; at width 1200 each is 100 pixels and they start at x 430,
				// 550 and 670.
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width / 10) - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , yellowStar);
			}else
			{
				if(!star1Sound){
					star1Sound = true;
					AudioFactory.playGreyStar(1);
				}
				
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width / 10) - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , greyStar);
			}
		}
		if(showingStar2)
		{
			// Gold within three moves of the level target; with target 5, 8 moves earns it and 9
			// does not.
			if(CharacterControl.movesMade <= manager.targetScores[GetLevelNumber()]+3)
			{
				if(!star2Sound){
					star2Sound = true;
					AudioFactory.playGoldStar(2);
				}
				
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , yellowStar);	
			}else
			{
				if(!star2Sound){
					star2Sound = true;
					AudioFactory.playGreyStar(2);
				}
				
				GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , greyStar);				
			}
		}
		if(showingStar3)
		{
			// Gold only at or under the target itself.
			if(CharacterControl.movesMade <= (manager.targetScores[GetLevelNumber()]))
			{
				if(!star3Sound){
					star3Sound = true;
					AudioFactory.playGoldStar(3);
				}
				
				GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.width / 10) - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , yellowStar);			
			}else
			{
				if(!star3Sound){
					star3Sound = true;
					AudioFactory.playGreyStar(3);
				}
				
				GUI.DrawTexture(new Rect(Screen.width / 2 + (Screen.width / 10) - (Screen.width / 12 / 2), Screen.height / 4, Screen.width / 12, Screen.width / 12) , greyStar);
			}
		}
		
		GUILayout.BeginArea(new Rect(Screen.width / 8, (Screen.height / 8) + (Screen.height / 3),
		                 Screen.width - (Screen.width / 8) * 2,
		                 Screen.height - (Screen.height / 8) * 2));		
		
		// The last scene in the build has no Next Level button.
		if(Application.loadedLevel != Application.levelCount - 1){
		if(GUILayout.Button("Next Level", GUILayout.Height(Screen.height / 15)))
		{
			// Saves when the count ties or beats the best, or when no best exists yet; the same
			// check guards each of the three buttons.
			if(CharacterControl.movesMade <= lastBest || lastBest == 0)
			{	
				Debug.Log(Application.loadedLevelName + "Moves" + CharacterControl.movesMade);
				PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
			}
			
			Application.LoadLevel (Application.loadedLevel + 1);
		}}
				
		if(GUILayout.Button("Restart Level", GUILayout.Height(Screen.height / 15)))
		{
			if(CharacterControl.movesMade <= lastBest || lastBest == 0)
			{	
				Debug.Log(Application.loadedLevelName + "Moves" + CharacterControl.movesMade);
				PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
			}
			
			Restart();
		}
		
		if(GUILayout.Button("Main Menu", GUILayout.Height(Screen.height / 15)))
		{
			if(CharacterControl.movesMade <= lastBest || lastBest == 0)
			{
				Debug.Log(Application.loadedLevelName + "Moves " + CharacterControl.movesMade);
				PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
			}
			
			Application.LoadLevel ("MainMenu");
		}		
		GUILayout.EndArea();
	}	
	
	// displays the menu when the level isnt completed
	public void ShowNormalMenu()
	{
		GUI.Box(new Rect(Screen.width / 8, Screen.height / 8,
		                 Screen.width - (Screen.width / 8) * 2,
		                 Screen.height - (Screen.height / 8) * 2), string.Empty);
		
		GUILayout.BeginArea(new Rect(Screen.width / 8, Screen.height / 8,
		                 Screen.width - (Screen.width / 8) * 2,
		                 Screen.height - (Screen.height / 8) * 2));
		
		
		if(GUILayout.Button("Resume", GUILayout.Height(Screen.height / 15)))
		{
			inMenu = false;
		}
		
		// The pause menu leaves stored records untouched.
		if(Application.loadedLevel != Application.levelCount - 1){
		if(GUILayout.Button("Next Level", GUILayout.Height(Screen.height / 15)))
		{
			Application.LoadLevel (Application.loadedLevel + 1);
		}}
				
		if(GUILayout.Button("Restart Level", GUILayout.Height(Screen.height / 15)))
		{
			Restart();
		}
		
		if(GUILayout.Button("Main Menu", GUILayout.Height(Screen.height / 15)))
		{
			Application.LoadLevel ("MainMenu");
		}		
		GUILayout.EndArea();
	}	
	
	// reset the level
	public void Restart()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	//get level
	public int GetLevelNumber()
	{
		string loadedLevel = Application.loadedLevelName;
		
		// Takes everything after the first five characters as the number, so a name like Level3
		// gives 2, an index into targetScores; a shorter name or one not followed by digits
		// throws.
		string levelNumberString = loadedLevel.Substring(5);

		return (int.Parse(levelNumberString) - 1);
	}
}
