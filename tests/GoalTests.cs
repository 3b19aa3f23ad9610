/*
 * Plays Level1 to its end and reads the printed screen and PlayerPrefs. WinLevel1 sets the move
 * count by its detours (9, 11 or 13), and the facts check the stars and which count is kept as
 * best.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Winning Level1: the win menu, the stars against the target of 9 and the saved best.
public class GoalTests : GameTest
{
	[Fact]
	public void LastCharacterOnItsGoalWinsWithStarsASecondApart()
	{
		string screen = WinLevel1(0);
		Assert.Contains("Label: Congratulations! you finished Level1\n", screen);
		Assert.Contains("Label: You finished in 9 moves.\n", screen);
		// No star textures are printed at the moment of the win; they appear one a second later,
		// so 1.05 s shows the first.
		Assert.DoesNotContain("Texture", screen);
		Assert.Equal(new[] {"Yellow Star"}, Stars(Do("wait 1.05")));
		Assert.Equal(new[] {"Yellow Star", "Yellow Star"}, Stars(Do("wait 1")));
		Assert.Equal(new[] {"Yellow Star", "Yellow Star", "Yellow Star"}, Stars(Do("wait 1")));
		Assert.Equal(1, Count("Sound Victory Sound"));
		Assert.Equal(1, Count("Sound Gold Star 3"));
		Assert.StartsWith("Level2", Do("press Next Level"));
		Assert.Equal(9, PlayerPrefs.GetInt("Level1Moves", 0));
	}

	[Fact]
	public void BestMovesAreSavedOnlyWhenNoneOrBetter()
	{
		WinLevel1(1);
		// 11 moves: within three of the target, not within it
		Assert.Equal(new[] {"Yellow Star", "Yellow Star", "Grey Star"}, Stars(Do("wait 3.1")));
		Do("press Restart Level");
		Assert.Equal(11, PlayerPrefs.GetInt("Level1Moves", 0));
		WinLevel1(0);
		Do("press Main Menu");
		Assert.Equal(9, PlayerPrefs.GetInt("Level1Moves", 0));
		// Two detours make 13 moves and one yellow star, and 13 is no better than the saved 9, so
		// 9 stays.
		WinLevel1(2);
		Assert.Equal(new[] {"Yellow Star", "Grey Star", "Grey Star"}, Stars(Do("wait 3.1")));
		Do("press Restart Level");
		Assert.Equal(9, PlayerPrefs.GetInt("Level1Moves", 0));
	}

	[Fact]
	public void CharacterLeavingItsGoalTakesTheWinAway()
	{
		Do("load Level1");
		Walk(0, 0, 0, 3);
		Walk(0, 3, 0, 2);
		Walk(2, 0, 2, 3);
		Walk(4, 0, 4, 3);
		// Green and Blue are on their goals, but Red stepped off its own goal to 0 2, so no win
		// menu comes.
		Assert.DoesNotContain("Congratulations", Do("wait 0.5"));
	}

	// walks the three to their goals, with detours of 2 moves each, and waits for the win menu
	static string WinLevel1(int detours)
	{
		Do("load Level1");
		if(detours > 0)
		{
			// Red's detour by way of 1 1 takes 2 then 3 moves against 3 straight, which is how
			// each detour adds 2.
			Walk(0, 0, 1, 1);
			Walk(1, 1, 0, 3);
		}
		else
		{
			Walk(0, 0, 0, 3);
		}
		Walk(2, 0, 2, 3);
		if(detours > 1)
		{
			Walk(4, 0, 3, 1);
			Click(3, 1);
		}
		else
		{
			Click(4, 0);
		}
		// This last step skips Walk's fixed wait, so the loop polls in 0.1 s steps, up to 30
		// times, and returns the last screen even if no menu came.
		string screen = Click(4, 3);
		for(int i = 0; i < 30 && !screen.Contains("Congratulations"); i++)
		{
			screen = Do("wait 0.1");
		}
		return screen;
	}

	static string[] Stars(string screen)
	{
		// Dropping the 11 characters of the indented prefix leaves the texture name.
		return screen.Split('\n').Where(line => line.StartsWith("  Texture: ")).Select(line => line.Substring(11)).ToArray();
	}
}
