/*
 * These tests load the real episode scenes through Scenes.Load, from the main menu onward as a
 * player reaches them. They then run frames and watch scenery and level objects: patches bringing
 * a train, the centipede holding the spawner, the asteroid chunk pausing it, the combiner joining,
 * and the title fading while layers loop.
 */
using UnityEngine;
using Xunit;

// The scenery and level-scene objects of the episode scenes as the host builds them.
public class SceneryTests : GameTest
{
	// The episode scene as a player reaches it: the first scene, then the episode.
	static EnemyContaierHandler Play(int ep, int level)
	{
		// Resumes the game first and sets the episode and level before any load, and the scene
		// loader builds scenes instead of recording names.
		Constant.resumeGame();
		Constant.CURRENT_EP = ep;
		Constant.CURRENT_LVL = level;
		Engine.SceneLoader = Scenes.Load;
		// Each load is followed by a frame so the new scene's objects start.
		Application.LoadLevel("UIMain");
		Engine.Frame();
		Application.LoadLevel("SceneEp" + ep);
		Engine.Frame();
		return GameObject.Find("EnemySpawner").GetComponent<EnemyContaierHandler>();
	}

	// The player moves aside, out of the boss's line, so the level goes on.
	static void StepAside()
	{
		// The pointer is pressed at x 240 and then at x 40, and released at 40, so the player ends
		// at the left.
		foreach (float x in new float[] { 240, 40 })
		{
			Engine.SetPointer(new Vector3(x, 150, 0), true);
			Engine.Frame();
		}
		Engine.SetPointer(new Vector3(40, 150, 0), false);
	}

	[Fact]
	public void AnEpisode1PatchShowingItsFifthLayoutBringsATrainToTheRail()
	{
		// The waves held, as the centipede holds them, the patches go on drawing layouts every 8 s.
		Play(1, 1).forcePause = true;
		Transform rail = GameObject.FindGameObjectWithTag("rail").transform;
		// Frames run until the rail has a child or the frame cap is reached, and the asserts then
		// read child 0.
		for (int frame = 0; frame < 30 * 400 && rail.childCount == 0; frame++) Engine.Frame();
		Transform train = rail.GetChild(0);
		Assert.Equal("TrainPrefab(Clone)", train.name);
		Assert.Equal(rail.position, train.position);
		Assert.False(train.Find("AnimatedSprite").gameObject.activeSelf);
		// Layout4 is the fifth layout counting from zero, and at least one environment item must
		// show it.
		Assert.Contains(GameObject.Find("EnvironmentController").GetComponentsInChildren<EnvironmentItem>(), item => item.transform.Find("Layout4").gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCentipedeFollowsThePlayerAndHoldsTheSpawnerUntilItsSegmentsAreGone()
	{
		EnemyContaierHandler spawner = Play(2, 1);
		GameObject centipede = GameObject.Find("Centipede");
		// Child 0 is the head, and child 3 is the tail.
		Transform head = centipede.transform.GetChild(0), tail = centipede.transform.GetChild(3);
		Engine.Run(3);
		// At 3 s the spawner is already held and the head is not yet active.
		Assert.True(spawner.forcePause);
		Assert.False(head.gameObject.activeSelf);
		Engine.Run(7);
		Assert.True(head.position.y < 500 && head.position.x < 380);
		// The tail keeps 90 to 115 units behind child 2.
		Assert.InRange(Vector3.Distance(tail.position, centipede.transform.GetChild(2).position), 90, 115);
		// Unity's bool conversion is false once the object is destroyed, so this loop ends when
		// every segment is gone.
		for (int frame = 0; frame < 900 && centipede; frame++) Engine.Frame();
		Assert.False(centipede);
		Assert.False(spawner.forcePause);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheAsteroidChunkPausesTheSpawnerScrollsPastAndLetsItGo()
	{
		EnemyContaierHandler spawner = Play(4, 1);
		StepAside();
		GameObject chunk = GameObject.Find("AsteroidChunk");
		float pausedAt = 0;
		// The first frame with the spawner held gives pausedAt, and for 3.9 s from then the chunk
		// must stay at y 1200.
		for (int frame = 0; frame < 30 * 120 && chunk.activeSelf; frame++)
		{
			Engine.Frame();
			if (spawner.forcePause && pausedAt == 0) pausedAt = Time.time;
			if (pausedAt > 0 && Time.time < pausedAt + 3.9f) Assert.Equal(1200, chunk.transform.position.y);
		}
		Assert.InRange(pausedAt, 50, 100.1f);
		Assert.False(chunk.activeSelf);
		Assert.False(spawner.forcePause);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheCombinerPartsRoamApartThenCombineAndRoamAsOne()
	{
		Play(3, 1);
		Transform combiner = GameObject.Find("Combiner").transform;
		Engine.Run(2);
		// Child 0 first roams away from (210, 700), then returns to it. After that the whole
		// combiner's collider is on and child 1's is off, and the parts move as one, with child 1
		// kept 30 units to the right.
		Assert.NotEqual(new Vector3(210, 700, 0), combiner.GetChild(0).position);
		Engine.Run(4.5f);
		Assert.Equal(new Vector3(210, 700, 0), combiner.GetChild(0).position);
		Assert.True(combiner.collider.enabled);
		Assert.False(combiner.GetChild(1).collider.enabled);
		Engine.Run(2);
		Assert.NotEqual(new Vector3(240, 700, 0), combiner.position);
		Assert.Equal(combiner.position + new Vector3(30, 0, 0), combiner.GetChild(1).position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTitleFadesOutWhileTheLayerAndTheCloudsLoop()
	{
		Play(5, 1);
		StepAside();
		tk2dSprite title = GameObject.Find("EpisodeTitle").GetComponent<tk2dSprite>();
		Transform layer = GameObject.Find("LoopingScenery").transform, clouds = GameObject.Find("Clouds").transform;
		// The lowest height of the looping layer is tracked over every frame, and the highest
		// cloud height only after frame 300.
		float lowest = 600, highestCloud = 0;
		for (int frame = 0; frame < 30 * 40; frame++)
		{
			Engine.Frame();
			lowest = Mathf.Min(lowest, layer.position.y);
			if (frame > 30 * 10) highestCloud = Mathf.Max(highestCloud, clouds.position.y);
		}
		// Alpha below 0 means the title has faded fully, and the fader has turned itself off.
		Assert.True(title.color.a < 0);
		Assert.False(GameObject.Find("Title").GetComponent<FadeOutAllSprites>().enabled);
		Assert.InRange(lowest, 27, 31);
		Assert.Equal(1000, highestCloud);
		Assert.Empty(Engine.Exceptions);
	}
}
