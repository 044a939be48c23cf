using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine with its own empty PlayerPrefs folder.
public abstract class EngineTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "sanic-tests-" + Guid.NewGuid().ToString("N"));

	readonly Action<string> logHandler = Engine.LogHandler;

	protected EngineTest()
	{
		Directory.CreateDirectory(dataPath);
		Engine.DataPath = dataPath;
		SceneList.Register();
		Engine.Reset();
		UnityEngine.Random.InitState(1);
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.LogHandler = logHandler;
		Directory.Delete(dataPath, true);
	}
}
