using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine with its own empty PlayerPrefs folder; logs collects what Debug.Log prints.
public abstract class EngineTest : IDisposable
{
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "sanic-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> logs = new List<string>();

	readonly Action<string> logHandler = Engine.LogHandler;

	protected EngineTest()
	{
		Engine.LogHandler = logs.Add;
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

	// Taps the IMGUI button drawn last frame with this caption or texture name; by default the last
	// frame then shows what the tap did (one frame takes the tap, the next draws the result).
	protected static void Tap(string caption, int frames = 2)
	{
		GUI.QueueTap(GUI.LastFrame.First(r => r.kind == "Button" && (r.text == caption || r.image == caption)).screenRect.center);
		for (int i = 0; i < frames; i++)
			Engine.Step();
	}

	// Clicks a uGUI object as the example's tap does (Button, Toggle, EventTrigger), then runs the frames.
	protected static void Click(GameObject target, int frames = 1)
	{
		target.GetComponent<Button>()?.onClick.Invoke();
		var toggle = target.GetComponent<Toggle>();
		if (toggle) toggle.isOn = !toggle.isOn;
		foreach (var entry in target.GetComponent<EventTrigger>()?.triggers ?? new List<EventTrigger.Entry>())
			entry.callback.Invoke(null);
		for (int i = 0; i < frames; i++)
			Engine.Step();
	}

	protected static void Click(string name, int frames = 1) { Click(GameObject.Find(name), frames); }
}
