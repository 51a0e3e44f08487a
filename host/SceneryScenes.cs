using UnityEngine;

// The episode scenes' scenery and level-scene objects: clouds, a looping layer, the title, the rail, the centipede, the combiner, the asteroid chunk.
public static partial class Scenes
{
	static void Scenery(int ep, PlayerBullet bullet)
	{
		CloudHandler clouds = Make.Obj("Clouds", null, 240, 1000, typeof(CloudHandler)).GetComponent<CloudHandler>();
		clouds.postionOffsetMagnitude = 100;
		clouds.startDelay = 2;
		clouds.iterationDelay = 5;
		for (int i = 0; i < 3; i++) Make.Obj("Cloud" + i, clouds.transform, 0, 300 * i, typeof(tk2dSprite)).GetComponent<tk2dSprite>().SetSprite("cloud");
		Make.Obj("LoopingScenery", null, 240, 600, typeof(tk2dSprite), typeof(testMovement)).GetComponent<tk2dSprite>().SetSprite("scenery");
		FadeOutAllSprites title = Make.Obj("Title", null, 240, 450, typeof(FadeOutAllSprites)).GetComponent<FadeOutAllSprites>();
		title.sprites = new[] { Make.Sprite("EpisodeTitle", title.transform, "episode" + ep), Make.Sprite("GetReady", title.transform, "get-ready") };
		if (ep == 1) Rail(bullet);
		if (ep == 2) Centipede(bullet);
		if (ep == 3) Combiner(bullet);
		if (ep == 4) Make.Obj("AsteroidChunk", null, 240, 1200, typeof(tk2dSprite), typeof(AsteroidChunkScript)).GetComponent<tk2dSprite>().SetSprite("asteroids");
	}

	// The "rail" that a patch showing its fifth layout brings a train to.
	static void Rail(PlayerBullet bullet)
	{
		EnemyScript train = Enemy(1, bullet, null, true);
		train.name = "TrainPrefab";
		train.GetComponent<tk2dSprite>().SetSprite("train");
		Make.Sprite("AnimatedSprite", train.transform, "train-smoke");
		Make.Obj("Rail", null, 400, 650, typeof(TrainSpawnerScript)).Tagged("rail").GetComponent<TrainSpawnerScript>().Set("TrainPrefab", train);
	}

	// Segments, each an enemy under a holder, that show after the controller's delay.
	static void Centipede(PlayerBullet bullet)
	{
		GameObject centipede = Make.Obj("Centipede", null, 380, 700, typeof(CentipedeEnemyController));
		EnemyScript body = Enemy(1, bullet, null, false);
		Transform leader = null;
		for (int i = 0; i < 4; i++)
		{
			CentipiedContainerHandler segment = Make.Obj("Segment" + i, centipede.transform, 100 * i, 0, typeof(CentipiedContainerHandler)).Inactive().GetComponent<CentipiedContainerHandler>();
			segment.parent = leader;
			segment.offset = 0;
			Part(body, Make.Obj("Holder", segment.transform).transform, 0);
			leader = segment.transform;
		}
	}

	// Two enemy parts side by side; the whole takes hits once they have combined.
	static void Combiner(PlayerBullet bullet)
	{
		GameObject combiner = Make.Obj("Combiner", null, 240, 700, typeof(tk2dSprite), typeof(CombinerScript), typeof(EnemyScript)).Tagged("enemy");
		combiner.GetComponent<tk2dSprite>().SetSprite("combiner");
		combiner.Box(120, 60);
		combiner.GetComponent<EnemyScript>().BaseHealth = 900;
		EnemyScript part = Enemy(1, bullet, null, false);
		part.BaseHealth = 150;
		for (int i = 0; i < 2; i++) Part(part, combiner.transform, 60 * i - 30);
	}

	// An enemy prefab's copy placed under a parent, as a prefab holds its parts.
	static void Part(EnemyScript enemy, Transform parent, float x)
	{
		GameObject part = UnityEngine.Object.Instantiate(enemy.gameObject) as GameObject;
		part.transform.parent = parent;
		part.transform.localPosition = new Vector3(x, 0, 0);
	}
}
