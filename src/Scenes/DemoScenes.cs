/*
 * Registers each demo scene under a name that the host can load. Each builder adds the demo
 * component and sets the fields its code reads, using SceneList helpers. Cube places unit-sized
 * models along x, and Button wires a uGUI button straight to a method.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneList;

// One small scene per demo script, named after it: the script and the objects its fields point at.
public static class DemoScenes
{
	public static void Register()
	{
		// The registered name is what the host passes to Engine.LoadScene from its first argument
		// or its scene command.
		Engine.RegisterScene("Testing243", Testing243);
		Engine.RegisterScene("Testing246", () => Cube("Testing246").AddComponent<Testing246>());
		Engine.RegisterScene("TestingColorTweening", () => Add<TestingColorTweening>("TestingColorTweening"));
		Engine.RegisterScene("TestingDescr", TestingDescr);
		Engine.RegisterScene("TestingIssue", () => Cube("TestingIssue").AddComponent<TestingIssue>());
		Engine.RegisterScene("TestingIssue2", TestingIssue2);
		Engine.RegisterScene("TestingMaxTweens", () => Add<TestingMaxTweens>("TestingMaxTweens"));
		Engine.RegisterScene("SimpleTween", () => Add<SimpleTween>("SimpleTween").cube = Cube("cube").transform);
		Engine.RegisterScene("TweenChainGUI", () => Add<TweenChainGUI>("TweenChainGUI").cubes = Cubes());
		Engine.RegisterScene("TweenFlowGUI", () => Add<TweenFlowGUI>("TweenFlowGUI").cubes = Cubes());
		Engine.RegisterScene("BuscandoPi", () => Add<BuscandoPi>("BuscandoPi").primerosNumerosArchivo = Text("pi.txt"));
	}

	/// <summary>
	/// A unit-scaled model with no parent, placed at (x, 0, 0).
	/// </summary>
	static GameObject Cube(string name, float x = 0)
	{
		var go = Model(name, null, Vector3.one);
		go.transform.position = new Vector3(x, 0, 0);
		return go;
	}

	static Transform[] Cubes()
	{
		// The three cubes sit 3 units apart, at x -3, 0 and 3.
		return new[] { Cube("cube1", -3).transform, Cube("cube2", 0).transform, Cube("cube3", 3).transform };
	}

	// A uGUI button whose onClick calls the script's method, as the editor wires it.
	static void Button(string name, UnityAction onClick)
	{
		// The button is created at the root, not under a Canvas object.
		Add<Button>(name).onClick.AddListener(onClick);
	}

	static void Testing243()
	{
		var light = Add<Light>("Light");
		light.range = 8;
		var testing = Add<Testing243>("Testing243");
		testing.cube1 = Cube("cube1");
		testing.light = light;
	}

	static void TestingDescr()
	{
		var testing = Add<TestingDescr>("TestingDescr");
		testing.go = Cube("go");
		Button("StartTween", testing.startTween);
		Button("CheckTweenDescr", testing.checkTweenDescr);
	}

	static void TestingIssue2()
	{
		var testing = Add<TestingIssue2>("TestingIssue2");
		testing.go = Cube("go");
		// go2 is placed at x 3 so it does not overlap go at the origin.
		testing.go2 = Cube("go2", 3);
	}
}
