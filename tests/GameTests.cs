/*
 * Runs the scene from Program.Build through Program.Do and direct GameManager calls, then checks
 * labels, objects and the test database. xUnit creates a new instance for each test, so the
 * constructor gives every test a fresh scene and an empty players table. The assembly attribute
 * runs tests one at a time because they share Engine.objects, the static instances and the
 * console. Each Do line advances time in whole seconds of 30 frames. Direct calls such as Hit or
 * Miss take effect with no frames passing.
 */
using System.IO;
using System.Linq;
using MySqlConnector;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own scene with the lines a player types, on the test database.
/// </summary>
public class GameTests
{
	private const string database = "Server=localhost;User ID=game;Password=game;Database=game_test";

	public GameTests()
	{
		// Build must come first: DataBaseConnector.instance is set in its Awake, which runs inside
		// Build, and only then can its connection string be switched to the test database.
		Program.Build("me", "我");
		DataBaseConnector.instance.connectionString = database;
		Sql("DELETE FROM players");
	}

	private static void Sql(string sql)
	{
		using(MySqlConnection connection = new MySqlConnection(database))
		{
			connection.Open();
			new MySqlCommand(sql, connection).ExecuteNonQuery();
		}
	}

	private static GameObject Find(string name) => Engine.objects.First(g => g.name == name);
	private static string Text(string name) => Find(name).GetComponent<UILabel>().text;

	[Fact]
	public void StarsComeMoveDownAndGo_SplitLinePlays()
	{
		// wait 1 runs two seconds of frames, enough for at least one star clone to exist.
		Program.Do("wait 1");
		GameObject star = Engine.objects.First(g => g.name == "Star(Clone)");
		float y = star.transform.localPosition.y;
		// One more second must have moved the same clone down.
		Program.Do("wait 0");
		Assert.True(star.transform.localPosition.y < y);
		// After four more seconds the clone has been destroyed and removed from Engine.objects.
		Program.Do("wait 3");
		Assert.DoesNotContain(star, Engine.objects);
		Assert.Contains(Find("SplitLine").GetComponent<SplitLine>().tps, t => t.transform.localPosition.y != 0);
	}

	[Fact]
	public void ClassicFinishedThenFailed_ButtonsAgainReturnAndLeaderboard()
	{
		Program.Do("StartMenu.BeginClassic");
		Program.Do("wait 1");
		Assert.False(Find("StartMenu").activeSelf);
		// Hit is called directly, so no frames pass between the fifty hits and the result is read
		// at once.
		for(int k = 0; k < 50; k++) GameManager.instance.Hit();
		string time = Text("Score");
		// The Score label holds the finishing time, formatted like the stored high with three
		// decimals and "s". As the first result, it is also the High.
		Assert.Equal(new[] { "经典模式", GameManager.instance.highOfClassic.ToString("0.000") + "s", time }, new[] { Text("Title"), time, Text("High") });
		// The buttons' colliders are still off right after the result appears and are on after two
		// more seconds.
		Assert.False(Find("Again").GetComponent<BoxCollider>().enabled);
		Program.Do("wait 1");
		Program.Do("wait 1");
		Assert.True(Find("Again").GetComponent<BoxCollider>().enabled);

		Program.Do("Result.Again");
		Program.Do("wait 1");
		Assert.False(Find("Result").activeSelf);
		Program.Do("wait 1");
		// In the second round a Miss shows "失败" as the score, while High keeps the first round's
		// time.
		GameManager.instance.Miss();
		Assert.Equal(new[] { "失败", time }, new[] { Text("Score"), Text("High") });
		Program.Do("Result.TweenOut");
		Program.Do("StartMenu.StartShow");
		Program.Do("wait 1");
		Assert.True(Find("StartMenu").activeSelf && !Find("Result").activeSelf);

		// GetData runs on the still inactive RankBox. The table was emptied, so "我" is the only
		// classic record: rank 1, and Name2 is the "" padding.
		Program.Do("RankBox.GetData");
		Program.Do("show RankBox");
		Assert.Equal(new[] { "经典模式", "我", time, "1名", time, "" }, new[] { "Mode", "Name1", "Score1", "MyRank", "MyScore", "Name2" }.Select(Text));
		string[] modes = { "街机模式", "时间模式", "接力模式", "经典模式" };
		// ModeRight steps through arcade, time and relay and wraps back to classic. ModeLeft from
		// classic goes to relay.
		foreach(string mode in modes)
		{
			Program.Do("RankBox.ModeRight");
			Assert.Equal(mode, Text("Mode"));
		}
		Program.Do("RankBox.ModeLeft");
		Assert.Equal("接力模式", Text("Mode"));
	}

	[Fact]
	public void TimeModeEndsWhenTimeRunsOut()
	{
		// The limit is set before the round. The Hit before BeginBuddhist must leave the score bar
		// at "0".
		GameManager.instance.timeLimit = 3;
		GameManager.instance.Hit();
		Assert.Equal("0", Text("ScoreBar"));
		Program.Do("StartMenu.BeginBuddhist");
		Program.Do("wait 1");
		GameManager.instance.Hit();
		// wait 3 runs four seconds, past the three-second limit, so the round ends with one hit as
		// score and high and the time bar at zero.
		Program.Do("wait 3");
		Assert.Equal(new[] { "时间模式", "1", "1", "0.000" }, new[] { "Title", "Score", "High", "TimeBar" }.Select(Text));
	}

	[Fact]
	public void RelayPutsTheTimeBackWhenTheBarFills()
	{
		// With a goal of two hits, one hit fills half the bar and the second puts the time bar
		// back to 30.000.
		GameManager.instance.goal = 2;
		Program.Do("StartMenu.BeginRelay");
		Program.Do("wait 2");
		GameManager.instance.Hit();
		Assert.Equal(0.5f, Find("ProgressBar").GetComponent<UISprite>().fillAmount);
		Assert.NotEqual("30.000", Text("TimeBar"));
		GameManager.instance.Hit();
		Assert.Equal("30.000", Text("TimeBar"));
	}

	[Fact]
	public void HitPlaysTheTunesNextNote()
	{
		// Output is captured to compare the "♪ name" lines from AudioSource.PlayOneShot. Any other
		// printed line would break the exact match below.
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		Program.Do("StartMenu.BeginArcade");
		Program.Do("wait 1");
		for(int k = 0; k < 15; k++) GameManager.instance.Hit();
		string[] played = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		// Some tune, repeated once if shorter than fifteen notes, must match the fifteen printed
		// lines in order.
		Assert.Contains(MusicManager.instance.musics, m => played.SequenceEqual(m.Concat(m).Take(15).Select(n => "♪ " + n)));
	}

	[Fact]
	public void CheckDataListsTheBestTenAndRanks()
	{
		// B has no buddhist score, so it is left out of that mode's ranking and list.
		Sql("INSERT INTO players (id, name, classic, buddhist) VALUES ('a', 'A', 12.5, 7), ('b', 'B', 10.25, NULL), ('me', '我', 11.3, 5)");
		// The MariaDB sequence table gives ids 0 to 10000, which is 10001 rows with arcade scores
		// 100 to 10100.
		Sql("INSERT INTO players (id, name, arcade) SELECT seq, 'P', 100 + seq FROM seq_0_to_10000");
		// LEAST keeps the stored 11.3 over 20, so only B's 10.25 is better and the classic rank is
		// 2. For arcade, only seq 1 to 10000 beat 100. That gives rank 10001, which is past
		// 10,000, so the result is 0.
		DataBaseConnector.instance.SaveHigh("me", "我", GameMode.ClassicMode, 20);
		DataBaseConnector.instance.SaveHigh("me", "我", GameMode.ArcadeMode, 100);
		int classic = 0, arcade = 0, buddhist = 0, relay = 0;
		string[] nameClassic = null, nameArcade = null, nameBuddhist = null, nameRelay = null;
		float[] scoreClassic = null;
		int[] scoreArcade = null, scoreBuddhist = null, scoreRelay = null;
		DataBaseConnector.instance.CheckData("me", ref classic, ref arcade, ref buddhist, ref relay, ref nameClassic, ref nameArcade, ref nameBuddhist, ref nameRelay, ref scoreClassic, ref scoreArcade, ref scoreBuddhist, ref scoreRelay);
		// For buddhist, A's 7 beats the player's 5, giving rank 2. Relay has no record, giving 0.
		Assert.Equal(new[] { 2, 0, 2, 0 }, new[] { classic, arcade, buddhist, relay });
		Assert.Equal(new[] { "B", "我", "A", "" }, nameClassic.Take(4));
		Assert.Equal(new[] { 10.25f, 11.3f, 12.5f, float.MaxValue }, scoreClassic.Take(4));
		Assert.Equal(new[] { 10100, 10099 }, scoreArcade.Take(2));
		// The list holds 7 and 5, then 0 padding, since B's NULL is skipped.
		Assert.Equal(new[] { 7, 5, 0 }, scoreBuddhist.Take(3));
		Assert.Equal(new string[10].Select(n => ""), nameRelay);
		Assert.Equal(new int[10], scoreRelay);
	}

	[Fact]
	public void StartPlaysFromTypedLinesAndPrintsTheScreen()
	{
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		// Main first runs its own "wait 0", then each typed line, and stops at the end of the
		// reader.
		System.Console.SetIn(new StringReader("StartMenu.BeginArcade\nwait 1\nGameManager.Miss\nwait 1\n"));
		// Main builds its own scene with the default player, replacing the scene from the
		// constructor.
		Program.Main(new string[0]);
		Assert.Contains("Title: 街机模式", output.ToString());
		// Star clones have no label, so they print as a position.
		Assert.Contains("Star(Clone): (", output.ToString());
	}
}
