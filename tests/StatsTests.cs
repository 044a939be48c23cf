/*
 * Plays one run through a StatsController, checks the expected score, then ends the game and
 * expects a fresh controller after an engine reset to load the saved totals.
 */
using UnityEngine;
using Xunit;

public class StatsTests : EngineTest
{
	[Fact]
	public void ScoreOfARunIsSavedAndReadBackOnTheNextStart()
	{
		var stats = new GameObject("StatsController").AddComponent<StatsController>();
		Engine.Step();
		stats.ReportDistance(10);
		stats.ReportBottle(false);
		stats.ReportBottle(true);
		Assert.Equal(10 + 5 + 10, stats.Score);

		stats.ReportGameOver();
		// Reset keeps the test's data folder, which Dispose deletes only later, so saved values
		// can reach the next controller.
		Engine.Reset();
		var next = new GameObject("StatsController").AddComponent<StatsController>();
		Assert.Equal(25, next.HighestScore);
		Assert.Equal(2, next.TotalBottles);
		Assert.Equal(10, next.LongestFly);
		Assert.Equal(1, next.TotalGames);
	}
}
