using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new engine and an empty PlayerPrefs file.
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Engine.Reset();
		Constant.resumeGame();
		Constant.CURRENT_EP = 1;
		Constant.CURRENT_LVL = 1;
	}

	public void Dispose()
	{
		Engine.Reset();
		File.Delete(prefsFile);
	}
}
