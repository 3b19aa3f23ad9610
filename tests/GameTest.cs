using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the example as the start does, and reads what it prints.
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Program.Boot();
	}

	protected static string Do(string command)
	{
		return Program.Do(command);
	}

	protected int Count(string text)
	{
		return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
	}

	protected static TileControl Tile(int x, int y)
	{
		return GameObject.FindGameObjectsWithTag("Tile").Select(tile => tile.GetComponent<TileControl>()).Single(tile => tile.x == x && tile.y == y);
	}

	protected static Vector3 Position(string character)
	{
		return GameObject.FindGameObjectsWithTag("Player").Single(player => player.name == character).transform.position;
	}

	// a click on the top of a tile, where the main view, or the one given, shows it
	protected static string Click(int x, int y, Camera view = null)
	{
		Vector3 pixel = (view ?? Camera.main).WorldToScreenPoint(new Vector3(x * 3, 0.5f, y * 3));
		return Do(FormattableString.Invariant($"click {pixel.x} {pixel.y}"));
	}

	// selects the character on one tile and walks it to another
	protected static string Walk(int fromX, int fromY, int toX, int toY)
	{
		Click(fromX, fromY);
		Click(toX, toY);
		return Do("wait 2");
	}
}
