/*
 * Loads each demo scene through the test engine and advances it either frame by frame with
 * Engine.Step or by seconds with Engine.Run. It then checks transforms, the light range, material
 * colours and the lines the scenes write into the logs list inherited from EngineTest. The last
 * test drives the static name generator by setting its three chance fields to 0 or 1. A finally
 * block puts those fields back, because static values carry over into later tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each demo scene as built, run from its start; then the name generator.
public class DemoTests : EngineTest
{
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so this throws instead of
	/// returning null when a scene lacks the object.
	/// </summary>
	static Transform Find(string name) { return GameObject.Find(name).transform; }

	[Fact]
	public void Testing243ScalesTheCubeThenTheLightRangeRisesAndFalls()
	{
		Engine.LoadScene("Testing243");
		var light = Object.FindObjectOfType<Light>();
		// The peak is sampled after every one of 12 frames because the range rises and then falls
		// within that window. The final value alone cannot show the rise.
		float highest = 0;
		for (int i = 0; i < 12; i++)
		{
			Engine.Step();
			highest = Mathf.Max(highest, light.range);
		}
		// The sampled peak must land between 11.5 and 12, the range must be back to 8 after the
		// twelfth frame, and the cube must have reached an x scale of 5.6.
		Assert.InRange(highest, 11.5f, 12f);
		Assert.Equal(8, light.range, 3);
		Assert.Equal(5.6f, Find("cube1").localScale.x, 3);
	}

	[Fact]
	public void Testing246MovesToFiveInTwoSeconds()
	{
		Engine.LoadScene("Testing246");
		Engine.Run(1f);
		// At one second the object must be moving but not yet at 5. At 2.1 seconds in total it has
		// passed the two-second mark and must sit at 5.
		Assert.InRange(Find("Testing246").position.x, 1f, 4.9f);
		Engine.Run(1.1f);
		Assert.Equal(5, Find("Testing246").position.x, 3);
	}

	[Fact]
	public void TestingColorTweeningLogsRedToGreenWithItsParameter()
	{
		Engine.LoadScene("TestingColorTweening");
		Engine.Run(1.1f);
		// 1.1 seconds of updates must produce exactly 30 lines. Each line must end with the
		// parameter " obj:2".
		Assert.Equal(30, logs.Count);
		Assert.All(logs, l => Assert.EndsWith(" obj:2", l));
		// Only the leading digits of the first colour are pinned, so the red channel must already
		// be fading at the first update. The last line must be pure green.
		Assert.StartsWith("update:RGBA(0.9", logs[0]);
		Assert.Equal("update:RGBA(0.000, 1.000, 0.000, 1.000) obj:2", logs.Last());
	}

	[Fact]
	public void TestingDescrButtonsStartATweenAndReportWhetherItRuns()
	{
		Engine.LoadScene("TestingDescr");
		Engine.Step();
		Click("StartTween", 0);
		Engine.Run(0.5f);
		Click("CheckTweenDescr");
		Engine.Run(0.6f);
		Click("CheckTweenDescr");
		// The tween id is read from the first log line by cutting off the "tweenId:" prefix, so
		// the expected sequence can embed whatever id the run assigned.
		string id = logs[0].Substring("tweenId:".Length);
		// After 0.5 seconds the description reports 0.5 of 1 second passed and not paused. After
		// another 0.6 seconds, 1.1 in total, the tween is over: the description is empty,
		// isTweening is False, and the object has ended at x 10.
		Assert.Equal(new[] { "tweenId:" + id, "descr:id:" + id + " passed:0.5 time:1 paused:False", "isTweening:True", "descr:", "isTweening:False" }, logs);
		Assert.Equal(10, Find("go").position.x, 3);
	}

	[Fact]
	public void TestingIssueKeysResumeThePausedMoves()
	{
		Engine.LoadScene("TestingIssue");
		Engine.Run(1f);
		var cube = Find("TestingIssue");
		// For the first second both moves stay paused and the cube has not left the origin.
		Assert.Equal(Vector3.zero, cube.position);
		Input.QueueKeyDown(KeyCode.A);
		// Key A resumes the upward move, which reaches y 100 within 2.1 seconds. Key D then
		// resumes the move back down to 0.
		Engine.Run(2.1f);
		Assert.Equal(100, cube.position.y, 3);
		Input.QueueKeyDown(KeyCode.D);
		Engine.Run(2.1f);
		Assert.Equal(0, cube.position.y, 3);
	}

	[Fact]
	public void TestingIssue2JumpsHalfwayPausesAndResumesAfterFiveSeconds()
	{
		Engine.LoadScene("TestingIssue2");
		Engine.Run(4.9f);
		// At 4.9 seconds the object must already be at z 75 with nothing logged. The pause lasts
		// five seconds, so "resuming" may not appear yet.
		Assert.Equal(75, Find("go").position.z, 3);
		Assert.Empty(logs);
		Engine.Run(10.2f);
		// After 15.1 seconds in total there must be exactly one "resuming" line, the move must
		// have reached z 100, and the second object must be scaled to 1.5 on y.
		Assert.Equal(new[] { "resuming" }, logs);
		Assert.Equal(100, Find("go").position.z, 3);
		Assert.Equal(1.5f, Find("go2").localScale.y, 3);
	}

	[Fact]
	public void TestingMaxTweensMovesTwentyCubesWithTimeStopped()
	{
		Engine.LoadScene("TestingMaxTweens");
		Engine.Run(3f);
		var cubes = Object.FindObjectsOfType<MeshFilter>().Select(f => f.transform).ToList();
		Assert.Equal(20, cubes.Count);
		// All 20 cubes must reach x 100 within 3 seconds, none may carry a BoxCollider, and each
		// must log its completion with Time:0.
		Assert.All(cubes, c => Assert.Equal(100, c.position.x, 3));
		Assert.All(cubes, c => Assert.Null(c.GetComponent<BoxCollider>()));
		Assert.Equal(Enumerable.Repeat("finishes Time:0", 20), logs);
	}

	[Fact]
	public void SimpleTweenPingPongsPositionAndColour()
	{
		Engine.LoadScene("SimpleTween");
		var cube = Find("cube");
		Engine.Run(4f);
		// Unity's == on Vector3 and Color compares approximately. The four-second mark is
		// therefore checked as equality rather than with a tolerance.
		Assert.True(cube.position == new Vector3(9, 4, 0));
		Assert.True(cube.GetComponent<Renderer>().sharedMaterial.color == Color.green);
		Engine.Run(4f);
		// Four seconds later the ping-pong must have brought the cube back to the origin and its
		// colour back to full red.
		Assert.Equal(0, cube.position.magnitude, 3);
		Assert.Equal(1, cube.GetComponent<Renderer>().sharedMaterial.color.r, 3);
	}

	[Theory]
	[InlineData("TweenChainGUI", 6f, "chain complete")]
	[InlineData("TweenFlowGUI", 9f, "flow complete")]
	public void ChainAndFlowRunTheirIterationsAfterPlay(string scene, float seconds, string done)
	{
		Engine.LoadScene(scene);
		Engine.Run(1f);
		// Before Play is tapped the cube has not moved, even after a full second.
		Assert.Equal(0, Find("cube1").position.y);
		Tap("Play", 1);
		Engine.Run(0.5f);
		// Half a second after Play the first step must have lifted the cube to (-1, 8, 0) and
		// turned it magenta.
		Assert.True(Find("cube1").position == new Vector3(-1, 8, 0));
		Assert.Equal(Color.magenta, Find("cube1").GetComponent<Renderer>().sharedMaterial.color);
		// Play was followed by 0.5 seconds, so this call ends at seconds minus 0.1, just before
		// completion. For the chain that is 5.9 seconds, and the following 0.2 seconds cross 6.
		Engine.Run(seconds - 0.6f);
		Assert.Empty(logs);
		Engine.Run(0.2f);
		Assert.Equal(new[] { done }, logs);
		// Once the run completes, every cube must be back at height 0.
		Assert.All(Object.FindObjectsOfType<MeshFilter>(), f => Assert.Equal(0, f.transform.position.y, 3));
	}

	[Fact]
	public void BuscandoPiLogsTheNineDigitRunsSummingToThirteen()
	{
		Engine.LoadScene("BuscandoPi");
		Engine.Step();
		// A single frame must log exactly these three digit strings, each of whose nine digits add
		// up to 13. For example 1+7+1+0+1+0+0+0+3 = 13.
		Assert.Equal(new[] { "171010003", "710100031", "010150330" }, logs);
	}

	[Fact]
	public void NamesArePrefixesFirstNameSuffixesAndATitlePhrase()
	{
		// These regex alternations list every type word and every title word that a generated name
		// may contain.
		const string type = "(Hedgehog|Hedgie|HedgeGirl)", title = "(Cyborg|King|Princess|Vocaloid|Immortal|Rebel|Supreme)";
		try
		{
			SonicNameGenerator.PrefixChance = SonicNameGenerator.SuffixChance = SonicNameGenerator.TitleChance = 0;
			for (int i = 0; i < 20; i++)
				Assert.Matches("^\\S.*\\S the " + type + "$", SonicNameGenerator.Generate());

			SonicNameGenerator.PrefixChance = SonicNameGenerator.SuffixChance = SonicNameGenerator.TitleChance = 1;
			for (int i = 0; i < 20; i++)
			{
				// Splitting on " the " must give exactly two halves. If more than one " the "
				// appeared, the count would not be 2.
				var parts = SonicNameGenerator.Generate().Split(" the ");
				Assert.Equal(2, parts.Length);
				// With every chance at 1, all ten prefixes and suffixes must appear in the first
				// half. A space is appended so a suffix at the very end still matches its trailing
				// space.
				Assert.All(new[] { "Super ", "(Gift) ", "Anti-", "Fem-", "Knight ", "Potter ", "Kai ", "Fox ", "Sugarheart ", "Kaiser " }, s => Assert.Contains(s, parts[0] + " "));
				// The second half must be seven title words and an optional type word. The check
				// on the next line requires the seven words to be distinct, so each title appears
				// exactly once.
				Assert.Matches("^(" + title + " ){6}" + title + "( " + type + ")?$", parts[1]);
				Assert.Equal(7, parts[1].Split(' ').Take(7).Distinct().Count());
			}
		}
		finally
		{
			// These values are restored even when an assertion fails, so later tests see the
			// generator's usual chances.
			SonicNameGenerator.PrefixChance = .05f;
			SonicNameGenerator.SuffixChance = .04f;
			SonicNameGenerator.TitleChance = .09f;
		}
	}
}
