/*
 * Each test drives the game through the same text commands the host takes, such as "load Level1",
 * "key Escape" and "press Resume". It then checks the screen lines that Do returns, the captured
 * console output, or the live objects found by tag. Between the calls in one test, state carries
 * over: the loaded scene, the positions, and GUI or timing flags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The boot, the sounds, the main menu, the cameras and the pause menu.
public class EngineTests : GameTest
{
	[Fact]
	public void BootOpensTheMainMenuAndKeepsTheAudioAndTheTargets()
	{
		// Only the two load lines appear, so nothing else was printed while Boot's frame asked for
		// MainMenu and Run's extra frame built it.
		Assert.Equal("Loaded Boot\nLoaded MainMenu\n", output.ToString());
		Do("load Level1");
		// the audio object is gone unless it was kept, and playing then fails
		AudioFactory.playMenuButtonClick();
		Assert.Contains("Sound Menu Click at volume 1\n", output.ToString());
		// The targets set in BootScene outlast the load of Level1, because PlayerLoop.Load spares
		// objects whose root was kept.
		Assert.Equal(new[] {9, 6}, GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>().targetScores);
	}

	[Fact]
	public void EachSoundPlaysItsClip()
	{
		AudioFactory.playMenuButtonClick();
		for(int i = 1; i <= 4; i++)
		{
			AudioFactory.playGoldStar(i);
			AudioFactory.playGreyStar(i);
			AudioFactory.playCharacterMove(i);
		}
		AudioFactory.playFailedMove();
		AudioFactory.playSuccessMove();
		AudioFactory.playPressurePlate();
		AudioFactory.playVictory();
		// The lines are compared in call order, after Substring(6) has cut the "Sound " prefix.
		Assert.Equal(new[] {
			"Menu Click at volume 1",
			"Gold Star 1 at volume 0.5", "Silver Star 1 at volume 0.5", "Flame Move Loop at volume 0.05",
			"Gold Star 2 at volume 0.5", "Silver Star 2 at volume 0.5", "Wind Move Loop at volume 0.05",
			"Gold Star 3 at volume 0.5", "Silver Star 3 at volume 0.5", "Hover Loop at volume 0.05",
			"Failed Move at volume 1", "Succesful Move at volume 0.5", "Plate Step at volume 0.5", "Victory Sound at volume 0.5"},
			output.ToString().Split('\n').Where(line => line.StartsWith("Sound ")).Select(line => line.Substring(6)));
	}

	[Fact]
	public void MainMenuCameraTurnsAndBotsHover()
	{
		GameObject[] bots = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "Bot").ToArray();
		Vector3[] starts = bots.Select(bot => bot.transform.localPosition).ToArray();
		// One second is Math.Round(1 / (1/60)) = 60 frames.
		Do("wait 1");
		// 5 degrees a second around y
		Assert.Equal(Math.Sin(5 * Math.PI / 180), (Camera.main.transform.rotation * Vector3.forward).x, 2);
		for(int i = 0; i < bots.Length; i++)
		{
			Vector3 moved = bots[i].transform.localPosition - starts[i];
			Assert.NotEqual(starts[i], bots[i].transform.localPosition);
			// Each axis has moved, but by less than 0.52 units.
			Assert.True(Math.Abs(moved.x) < 0.52f && Math.Abs(moved.y) < 0.52f && Math.Abs(moved.z) < 0.52f);
		}
	}

	[Fact]
	public void CamerasFollowTheCharactersAndChangeView()
	{
		Do("load Level1");
		CameraControl cameras = CameraControl.instance;
		// Each character's camera stands at its position plus (-30, 45, -30): Red is at x 0,
		// giving -30, and Blue is at cell 4, x 12, giving -18.
		Assert.Equal(new Vector3(-30, 45, -30), cameras.Red.transform.position);
		Assert.Equal(new Vector3(-18, 45, -30), cameras.Blue.transform.position);
		// the group camera aims at the middle of the box around the three
		Assert.Equal(new Vector3(-24, 45, -30), cameras.All.transform.position);
		Walk(0, 0, 0, 3);
		// After the walk, Red is at cell (0, 3), z 9, so its camera is at z -21. The box now spans
		// z 0 to 9, so All aims at z 4.5, which gives -25.5.
		Assert.Equal(new Vector3(-30, 45, -21), cameras.Red.transform.position);
		Assert.Equal(new Vector3(-24, 45, -25.5f), cameras.All.transform.position);

		Do("press Change view");
		Assert.False(cameras.All.enabled);
		Assert.True(cameras.Red.enabled && cameras.Green.enabled && cameras.Blue.enabled);
		Do("press Change view");
		Assert.True(cameras.All.enabled);
		Assert.False(cameras.Red.enabled || cameras.Green.enabled || cameras.Blue.enabled);
	}

	[Fact]
	public void PauseMenuResumesChangesAndRestartsLevels()
	{
		Do("load Level1");
		// Escape opens the pause menu, so its buttons show among the screen lines that Do returns.
		string menu = Do("key Escape");
		foreach(string button in new[] {"Resume", "Next Level", "Restart Level", "Main Menu"})
		{
			Assert.Contains("Button: " + button + "\n", menu);
		}
		Assert.DoesNotContain("Resume", Do("press Resume"));
		Do("key Escape");
		Assert.StartsWith("Level2", Do("press Next Level"));
		// no next level on the last one
		menu = Do("key Escape");
		Assert.Contains("Resume", menu);
		Assert.DoesNotContain("Next Level", menu);
		Assert.DoesNotContain("Resume", Do("press Restart Level"));
		// One load of Level2 comes from Next Level and the other from Restart Level.
		Assert.Equal(2, Count("Loaded Level2"));
		Do("key Escape");
		Assert.StartsWith("MainMenu", Do("press Main Menu"));
	}

	[Fact]
	public void RestartDuringAWalkStillLetsACharacterBeSelected()
	{
		Do("load Level1");
		// Red is selected and sent toward cell (0, 3), and the restart below comes before that
		// walk has ended.
		Click(0, 0);
		Click(0, 3);
		Do("key Escape");
		Do("press Restart Level");
		Click(0, 0);
		Assert.Equal(TileControl.Layers.Red, CharacterSelector.currentCharacter);
	}

	[Fact]
	public void KeyboardShowsTheMouseHintForTwoSeconds()
	{
		Do("load Level1");
		const string hint = "Use the mouse or touch the screen";
		// Time rises by 1/60 each frame. The key's frame plus 114 frames of "wait 1.9" is 115
		// frames, about 1.92 s, so the hint still shows.
		Assert.Contains(hint, Do("key A"));
		Assert.Contains(hint, Do("wait 1.9"));
		// Another 12 frames make 127, about 2.12 s, which is past two seconds.
		Assert.DoesNotContain(hint, Do("wait 0.2"));
	}
}
