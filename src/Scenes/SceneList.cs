/*
 * The scenes in build order, built in code (the editor's scene files are not part of the scripts),
 * and the small builders the scene classes share: objects, components and blank placeholder art.
 */
using System;
using System.IO;
using UnityEngine;

public static class SceneList
{
	public static void Register()
	{
		Engine.ClearScenes();
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("MainScene", MainScene.Build);
		Engine.RegisterScene("MuseumOfDerp", MuseumOfDerpScene.Build);
		Engine.RegisterScene("ClassicSanic", ClassicSanicScene.Build);
		Engine.RegisterScene("Knackles", KnacklesScene.Build);
		DemoScenes.Register();
	}

	// A new active object under parent (or at the root).
	public static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// The camera Camera.main finds.
	public static void MainCamera(Vector3 position)
	{
		var camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = position;
	}

	// Prefabs are templates under an inactive holder, so their copies come out active.
	public static Transform PrefabHolder()
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder.transform;
	}

	// Blank art: named after its field.
	public static Texture2D Texture(string name) { return new Texture2D(4, 4) { name = name }; }
	public static Sprite Sprite(string name) { return UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 4, 4), Vector2.one / 2); }
	public static Material Material(string name) { return new Material(Shader.Find("Standard")) { name = name }; }
	public static Font Font(string name) { return new Font(name); }
	public static AudioClip Clip(string name, float seconds = 1f) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	// A unit box mesh scaled to size, with a renderer: the placeholder for a model.
	public static GameObject Model(string name, Transform parent, Vector3 size)
	{
		var go = Obj(name, parent);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name, bounds = new Bounds(Vector3.zero, size) };
		go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
		return go;
	}

	// Text data that ships with the code (src/Scenes/Data).
	public static TextAsset Text(string file)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))) { name = Path.GetFileNameWithoutExtension(file) };
	}
}
