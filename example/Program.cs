using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using static TileControl.Layers;

// The engine's host part: builds in code what each scene would hold, runs the frames and delivers
// the user's clicks, keys and button presses, one command a line from standard input.
public static class Program
{
	static Transform level, characters;

	public static void Main ()
	{
		Boot();
		Console.WriteLine(Show());
		string line;
		while((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(Do(line));
			}
			catch(Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(Usage);
			}
		}
	}

	const string Usage = "Commands: click X Y, key NAME, press TEXT, wait SECONDS, load SCENE";

	// Names the layers and the screen, then loads the scenes in build order from Boot.
	public static void Boot ()
	{
		new[] {"Red", "Green", "Blue", "All", "RedCharacter", "GreenCharacter", "BlueCharacter"}.CopyTo(PlayerLoop.layers, 8);
		Screen.width = 800;
		Screen.height = 600;
		PlayerLoop.Begin(("Boot", BootScene), ("MainMenu", MainMenu), ("Level1", Level1), ("Level2", Level2));
		Run(1);
	}

	// Does one command, then tells the scene, its screen and where each character stands.
	public static string Do (string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		int frames = 1;
		switch(words[0])
		{
		case "click":
			string[] xy = words[1].Split(' ');
			PlayerLoop.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			break;
		case "key":
			PlayerLoop.Key(Enum.Parse<KeyCode>(words[1]));
			break;
		case "press":
			// the button's frame, then the one that shows what it did
			PlayerLoop.Press(words[1]);
			frames = 2;
			break;
		case "wait":
			frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
			break;
		case "load":
			Application.LoadLevel(words[1]);
			break;
		default:
			return Usage;
		}
		Run(frames);
		return Show();
	}

	// a frame more when the last one loaded a level, so that the new scene shows
	static void Run (int frames)
	{
		bool loaded = false;
		for(int i = 0; i < frames; i++)
		{
			loaded = PlayerLoop.Frame();
		}
		if(loaded)
		{
			PlayerLoop.Frame();
		}
	}

	static string Show ()
	{
		StringBuilder text = new StringBuilder(Application.loadedLevelName + "\n");
		foreach(string line in PlayerLoop.screen)
		{
			text.Append("  " + line + "\n");
		}
		foreach(GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			Vector3 cell = player.transform.position / 3, pixel = Camera.main.WorldToScreenPoint(player.transform.position);
			text.AppendFormat(CultureInfo.InvariantCulture, "{0} stands on ({1:0.#}, {2:0.#}), at pixel ({3:0}, {4:0}) of the main view\n", player.name, cell.x, cell.z, pixel.x, pixel.y);
		}
		return text.ToString().TrimEnd();
	}

	static void BootScene ()
	{
		GameObject audio = Make("Audio", "Untagged", Vector3.zero, null);
		audio.AddComponent<AudioManager>();
		audio.AddComponent<AudioFactory>();

		// the move targets of Level1 and Level2
		GameManager manager = Make("GameManager", "Manager", Vector3.zero, null).AddComponent<GameManager>();
		manager.NewScores(2);
		manager.targetScores[0] = 9;
		manager.targetScores[1] = 6;
	}

	static void MainMenu ()
	{
		GameObject view = Make("Main Camera", "MainCamera", new Vector3(0, 3, -10), null);
		view.AddComponent<Camera>().pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		view.AddComponent<CamRotateMainMenu>();
		Make("Bot", "Untagged", new Vector3(-2, 1, 0), null).AddComponent<BotHover>();
		Make("Bot", "Untagged", new Vector3(2, 2, 0), null).AddComponent<BotHover>();
	}

	static void Level1 ()
	{
		Level();
		Character(Red, Group(Red, 0, 0, 0, 1, 0, 2));
		Character(Green, Group(Green, 2, 0, 2, 1, 2, 2));
		Character(Blue, Group(Blue, 4, 0, 4, 1, 4, 2));
		Group(All, 1, 1, 3, 1);
		// a tile of another colour beside Red, and one that no path reaches
		Group(Blue, 1, 0);
		Group(All, 6, 0);
		Goal(Red, 0, 3);
		Goal(Green, 2, 3);
		Goal(Blue, 4, 3);
	}

	static void Level2 ()
	{
		Level();
		Character(Red, Group(Red, 0, 0, 1, 0));
		Character(Green, Group(Green, 0, 1, 1, 1));
		Character(Blue, Group(Blue, 0, 2, 1, 2));
		Goal(Red, 2, 0);
		Goal(Green, 2, 1);
		Goal(Blue, 2, 2);
	}

	// what every level holds besides its tiles and characters
	static void Level ()
	{
		level = Make("Level", "Untagged", Vector3.zero, null).transform;
		characters = Make("Characters", "Untagged", Vector3.zero, null).transform;
		float third = Screen.width / 3f;
		View("MainCamera", new Rect(0, 0, Screen.width, Screen.height));
		View("RedCam", new Rect(0, 0, third, Screen.height));
		View("GreenCam", new Rect(third, 0, third, Screen.height));
		View("BlueCam", new Rect(third * 2, 0, third, Screen.height));

		GameObject control = Make("Control", "Untagged", Vector3.zero, null);
		control.AddComponent<CameraControl>();
		control.AddComponent<CharacterSelector>();
		InGameMenu menu = control.AddComponent<InGameMenu>();
		menu.yellowStar = new Texture2D {name = "Yellow Star"};
		menu.greyStar = new Texture2D {name = "Grey Star"};
	}

	// looks along (30, -45, 30), the way CameraControl places it
	static void View (string tag, Rect pixelRect)
	{
		GameObject view = Make(tag, tag, Vector3.zero, null);
		view.transform.rotation = Quaternion.LookRotation(new Vector3(30, -45, 30));
		view.AddComponent<Camera>().pixelRect = pixelRect;
	}

	// a group of tiles of one colour at the cells x, y, x, y ...
	static TileControl[] Group (TileControl.Layers colour, params int[] cells)
	{
		Transform group = Make(colour + " tiles", "Untagged", Vector3.zero, level).transform;
		TileControl[] tiles = new TileControl[cells.Length / 2];
		for(int i = 0; i < tiles.Length; i++)
		{
			GameObject tile = Make("Tile", "Tile", new Vector3(cells[i * 2] * 3, 0, cells[i * 2 + 1] * 3), group);
			tile.layer = LayerMask.NameToLayer(colour.ToString());
			tile.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
			tiles[i] = tile.AddComponent<TileControl>();
			tiles[i].CurrentLayer = colour;
		}
		return tiles;
	}

	static void Goal (TileControl.Layers colour, int x, int y)
	{
		Group(colour, x, y)[0].gameObject.AddComponent<TileGoalControl>();
	}

	// the character on the first tile of its group
	static void Character (TileControl.Layers colour, TileControl[] group)
	{
		GameObject character = Make(colour.ToString(), "Player", group[0].transform.position, characters);
		character.layer = LayerMask.NameToLayer(colour + "Character");
		character.AddComponent<CharacterControl>().CharacterColour = colour;
		group[0].occupier = character;
	}

	static GameObject Make (string name, string tag, Vector3 position, Transform parent)
	{
		GameObject made = new GameObject(name) {tag = tag};
		made.transform.parent = parent;
		made.transform.position = position;
		return made;
	}
}
