/*
 * Feeds one pointer state per frame and checks the player's position after each, ending with a
 * drag while paused that must not move it.
 */
using UnityEngine;
using Xunit;

// The player's finger: a tap on the plane lifts it, a drag moves it by the finger's offset, kept on screen.
public class TouchTests : GameTest
{
	[Fact]
	public void DragMovesThePlayerWithinTheScreen()
	{
		PlayerEntity player = null;
		Engine.Build(() =>
		{
			player = Make.Obj("Player", null, 240, 150, typeof(PlayerEntity)).Tagged("Player").GetComponent<PlayerEntity>();
			player.gameObject.Box(60, 60, true);
			Make.Obj("Root", null, 0, 0, typeof(PlayerControlScript)).GetComponent<PlayerControlScript>().Set("Player", player);
		});
		Engine.Frame();
		Engine.SetPointer(new Vector3(240, 150, 0), true);
		// Touching at the player's own position lifts it 75 units in y.
		Engine.Frame();
		Assert.Equal(new Vector3(240, 225, 0), player.transform.position);
		Engine.SetPointer(new Vector3(200, 250, 0), true);
		Engine.Frame();
		// The pointer moved by (-40, +100), so the player moves the same amount from (240, 225).
		Assert.Equal(new Vector3(200, 325, 0), player.transform.position);
		Engine.SetPointer(new Vector3(900, 1000, 0), true);
		Engine.Frame();
		// The raw target (900, 1075) is clamped to (480, 800).
		Assert.Equal(new Vector3(480, 800, 0), player.transform.position);
		Engine.SetPointer(new Vector3(900, 1000, 0), false);
		Engine.Frame();
		// While paused, the drag from (480, 800) to the origin leaves the player in place.
		Constant.pauseGame();
		Engine.SetPointer(new Vector3(480, 800, 0), true);
		Engine.Frame();
		Engine.SetPointer(new Vector3(0, 0, 0), true);
		Engine.Frame();
		Assert.Equal(new Vector3(480, 800, 0), player.transform.position);
	}
}
