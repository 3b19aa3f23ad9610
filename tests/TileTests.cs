/*
 * Drives Level1's tiles by screen clicks and reads back the selector, occupiers, layers and move
 * counter. Each test boots fresh in the base constructor and then loads Level1; the last fact
 * calls the path search directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TileControl.Layers;

// Selecting and moving the characters over the tiles of Level1.
public class TileTests : GameTest
{
	public TileTests()
	{
		Do("load Level1");
	}

	[Fact]
	public void ClickOnACharactersTileSelectsIt()
	{
		Click(2, 2);
		// 2 2 holds no character, so the selection stays None.
		Assert.Equal(None, CharacterSelector.currentCharacter);
		Click(0, 0);
		Assert.Equal(Red, CharacterSelector.currentCharacter);
		Do("wait 0.1");
		Assert.True(CharacterSelector.selectionBox.activeInHierarchy);
		Assert.Equal(Tile(0, 0).transform.position, CharacterSelector.selectionBox.transform.position);

		// in a split view with the cameras one above another, Blue's at the bottom
		Do("press Change view");
		CameraControl cameras = CameraControl.instance;
		// Each camera gets an 800 by 200 strip, so Click projecting through Blue lands in the
		// bottom strip and must still pick Blue's tile.
		cameras.Red.pixelRect = new Rect(0, 400, 800, 200);
		cameras.Green.pixelRect = new Rect(0, 200, 800, 200);
		cameras.Blue.pixelRect = new Rect(0, 0, 800, 200);
		Click(4, 0, cameras.Blue);
		Assert.Equal(Blue, CharacterSelector.currentCharacter);
		Click(4, 1, cameras.Blue);
		Assert.Equal("Blue", Tile(4, 1).occupier.name);
	}

	[Fact]
	public void ClickOnAFreeTileWalksTheSelectedCharacterThere()
	{
		GameObject red = Tile(0, 0).occupier;
		Click(0, 0);
		Click(0, 2);
		// The occupier moves at the click itself, before any time passes; the position follows
		// only after the wait.
		Assert.Same(red, Tile(0, 2).occupier);
		Assert.Null(Tile(0, 0).occupier);
		Do("wait 2");
		// Tiles are 3 units apart, so tile 0 2 is at z 6, and the two steps count as 2 moves.
		Assert.Equal(new Vector3(0, 0, 6), Position("Red"));
		Assert.Equal(2, CharacterControl.movesMade);
		// a sound for each node, the start's included
		Assert.Equal(3, Count("Sound Flame Move Loop"));
		Assert.True(CharacterSelector.canSelect);
	}

	[Fact]
	public void NoOneMovesToAnotherColourAnOccupiedOrAnUnreachableTile()
	{
		Click(0, 0);
		Click(1, 0);
		Click(6, 0);
		Click(2, 0);
		Do("wait 1");
		// None of the clicks after selecting Red moved anyone, and no move was counted.
		Assert.Equal(new Vector3(0, 0, 0), Position("Red"));
		Assert.Equal(new Vector3(6, 0, 0), Position("Green"));
		Assert.Equal(0, CharacterControl.movesMade);
	}

	[Fact]
	public void GroupUnderACharacterIsAllUntilItLeaves()
	{
		int blueLayer = LayerMask.NameToLayer("Blue");
		Assert.Equal(All, Tile(4, 1).CurrentLayer);
		Assert.Equal(LayerMask.NameToLayer("All"), Tile(4, 1).gameObject.layer);
		// Blue crosses the group under Green
		Walk(4, 0, 1, 0);
		// Tile 1 0 is at x 3; the group's three tiles, and their Unity layer, now take Blue.
		Assert.Equal(new Vector3(3, 0, 0), Position("Blue"));
		Assert.All(new[] {Tile(4, 0), Tile(4, 1), Tile(4, 2)}, tile => Assert.Equal(Blue, tile.CurrentLayer));
		Assert.Equal(blueLayer, Tile(4, 1).gameObject.layer);
	}

	[Fact]
	public void PathRules()
	{
		// the start comes first; the end must be of the colour or All
		Assert.Equal("2 2, 2 3", Path(2, 2, 2, 3, Green));
		Assert.Null(Path(2, 2, 2, 3, Red));
		// All tiles take any colour
		Assert.Equal("0 0, 0 1, 1 1", Path(0, 0, 1, 1, Green));
		Assert.Equal("0 0, 0 1, 1 1, 2 1", Path(0, 0, 2, 1, Red));
		// Red's object on 1 1 occupies it and blocks the path found above.
		Tile(1, 1).occupier = Tile(0, 0).occupier;
		Assert.Null(Path(0, 0, 2, 1, Red));
		Assert.Null(Path(0, 0, 6, 0, All));
	}

	static string Path(int startX, int startY, int endX, int endY, TileControl.Layers colour)
	{
		List<TileControl.PathNode> path = TileControl.GetPath(startX, startY, endX, endY, colour);
		return path == null ? null : string.Join(", ", path.Select(node => node.x + " " + node.y));
	}
}
