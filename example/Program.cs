// The start: does the host's part, as Unity would with the game's scene. It builds the scene in code,
// feeds the clicks typed on standard input, runs the frames and prints the screen.
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Build(args.Length > 0 ? args[0] : "player", args.Length > 1 ? args[1] : "玩家");
		// Starting from "wait 0" runs one second of frames and prints the screen before any input
		// is read. The loop ends when ReadLine gives null at the end of input.
		for(string line = "wait 0"; line != null; line = System.Console.ReadLine())
		{
			Do(line);
			System.Console.WriteLine("--");
			// Only objects active in the hierarchy are printed, in creation order, so Result,
			// RankBox and the star prefab stay off the screen until shown.
			foreach(GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
			{
				UILabel label = g.GetComponent<UILabel>();
				// Objects without a label show local position and z angle rounded to whole
				// degrees. For example, position (-100, 300, 0) with z 89.6 prints "(-100, 300, 0)
				// 90°".
				System.Console.WriteLine(g.name + ": " + (label != null ? label.text : g.transform.localPosition + " " + g.transform.localEulerAngles.z.ToString("0") + "°"));
			}
		}
	}

	/// <summary>
	/// Builds the scene as the editor would; the components of an inactive object wake when it is first shown.
	/// </summary>
	public static void Build(string playerID, string playerName)
	{
		// Each new GameObject adds itself to Engine.objects, so the list is emptied first. Build
		// runs again for every test and in Main.
		Engine.objects.Clear();
		Add<Camera>("Camera");
		Add<Demo>("Demo");
		Add<DataBaseConnector>("DataBaseConnector");
		// Every file in the Music folder beside the program becomes one TextAsset, in the order
		// Directory.GetFiles gives. A missing folder throws DirectoryNotFoundException.
		Add<MusicManager>("MusicManager").musicTexts = Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Music")).Select(f => new TextAsset { text = File.ReadAllText(f) }).ToArray();

		// For every active object here, Awake has already run inside Add, so fields set afterwards
		// are first seen by Start on the first frame.
		GameManager game = Add<GameManager>("GameManager");
		game.playerID = playerID;
		game.playerName = playerName;
		game.audioSource = game.gameObject.AddComponent<AudioSource>();
		game.scoreBar = Add<ScoreBar>("ScoreBar");
		game.scoreBar.label = Label(game.scoreBar, "0");
		game.timeBar = Add<TimeBar>("TimeBar");
		game.timeBar.label = Label(game.timeBar, "0.000");
		game.progressBar = Add<ProgressBar>("ProgressBar");
		game.progressBar.foreground = game.progressBar.gameObject.AddComponent<UISprite>();

		StartMenu menu = Add<StartMenu>("StartMenu");
		// Only from is set, so the tween runs from 1 to the default 0: played forward, it fades
		// out.
		menu.startTween = menu.gameObject.AddComponent<TweenAlpha>();
		menu.startTween.from = 1;
		menu.modeTween = Add<TweenRotation>("Dial", menu.transform);

		// Result is built inactive, so neither it nor its children wake until it is first shown.
		// Its fields are wired now so they are ready then.
		Result result = game.result = Add<Result>("Result", null, false);
		result.gameObject.AddComponent<TweenAlpha>().to = 1;
		result.labelTitle = Add<UILabel>("Title", result.transform);
		result.labelScore = Add<UILabel>("Score", result.transform);
		result.labelHigh = Add<UILabel>("High", result.transform);
		result.taShare = Button("Share", result.transform);
		result.taReturn = Button("Return", result.transform);
		result.taAgain = Button("Again", result.transform);

		RankBox rank = Add<RankBox>("RankBox", null, false);
		// Ten rows, Name1 to Name10 and Score1 to Score10, all under the inactive RankBox.
		rank.labelNames = Enumerable.Range(1, 10).Select(k => Add<UILabel>("Name" + k, rank.transform)).ToArray();
		rank.labelScores = Enumerable.Range(1, 10).Select(k => Add<UILabel>("Score" + k, rank.transform)).ToArray();
		rank.labelMode = Add<UILabel>("Mode", rank.transform);
		rank.labelMyRank = Add<UILabel>("MyRank", rank.transform);
		rank.labelMyName = Add<UILabel>("MyName", rank.transform);
		rank.labelMyScore = Add<UILabel>("MyScore", rank.transform);

		Add<LoopRotation>("LoopRotation").speed = 30;
		Add<MoveForward>("MoveForward").acceleration = 1;
		SplitLine split = Add<SplitLine>("SplitLine");
		split.minInterval = 1;
		split.maxInterval = 3;
		split.tps = new TweenPosition[2];
		for(int k = 0; k < 2; k++)
		{
			split.tps[k] = Add<TweenPosition>("Line" + k, split.transform);
			// k * 200 - 100 puts Line0 at x -100 and Line1 at x 100, each moving from y 300 down
			// to y -300.
			split.tps[k].from = new Vector3(k * 200 - 100, 300, 0);
			split.tps[k].to = new Vector3(k * 200 - 100, -300, 0);
		}

		// The star prefab stays active under an inactive holder, as a clone keeps its activeSelf.
		GameObject holder = new GameObject("Prefabs");
		// The holder goes inactive before the star is added, so the prefab's Star never wakes or
		// gets frames. Each clone has no parent and wakes when made.
		holder.SetActive(false);
		Star star = Add<Star>("Star", holder.transform);
		star.gameObject.AddComponent<UISprite>();
		// Glow is a child of the star, so every clone gets its own copy.
		new GameObject("Glow").transform.parent = star.transform;
		StarEjector ejector = Add<StarEjector>("StarEjector");
		ejector.stars = new[] { star.gameObject };
		ejector.radius = 200;
		ejector.minDuration = 0.5f;
		ejector.maxDuration = 1;
		ejector.minSize = 0.5f;
		ejector.maxSize = 1;
		ejector.minSpeed = 100;
		ejector.maxSpeed = 200;
		ejector.maxDistance = 300;
	}

	/// <summary>
	/// Runs one line: `Object.Method` clicks a handler as a button does, `show`/`hide Object` (de)activates it,
	/// `wait N` lets N seconds pass; then one second of frames follows.
	/// </summary>
	public static void Do(string line)
	{
		string[] words = line.Split(' ');
		// Every line is followed by one second, so "wait 2" runs three seconds, or 90 frames. A
		// bare "wait" throws when reading words[1].
		float seconds = 1;
		if(words[0] == "wait")
		{
			seconds += float.Parse(words[1]);
		}
		else if(words.Length > 1)
		{
			// Any other two-word line deactivates the object unless its first word is "show", so
			// "hide" and a typo both hide it. An unknown name throws in Find.
			Find(words[1]).SetActive(words[0] == "show");
		}
		else
		{
			string[] click = line.Split('.');
			// A one-word line is split at the dot. The first MonoBehaviour on the object with a
			// public parameterless method of that name is called through EventDelegate and
			// Engine.Call. A blank line or one without a dot throws.
			new EventDelegate(Find(click[0]).components.OfType<MonoBehaviour>().First(c => c.GetType().GetMethod(click[1], System.Type.EmptyTypes) != null), click[1]).Execute();
		}
		// Frames are fixed 1/30-second steps, seconds * 30 of them.
		for(int k = 0; k < seconds * 30; k++)
		{
			Engine.Frame(1f / 30);
		}
	}

	private static GameObject Find(string name)
	{
		// The earliest created object with that name wins, so among same-named clones the oldest
		// is found. No match throws.
		return Engine.objects.First(g => g.name == name);
	}

	/// <summary>
	/// Parent is set before SetActive, and SetActive before AddComponent. An object active in the
	/// hierarchy wakes the component at once; otherwise it sleeps until shown.
	/// </summary>
	private static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.SetActive(active);
		return g.AddComponent<T>();
	}

	private static UILabel Label(Component bar, string text)
	{
		// The label sits on the bar's own object, so the bar prints as its text.
		UILabel label = bar.gameObject.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private static TweenAlpha Button(string name, Transform parent)
	{
		// Buttons start hidden, with their collider switched off and a tween toward alpha 1.
		TweenAlpha tween = Add<TweenAlpha>(name, parent, false);
		tween.to = 1;
		tween.gameObject.AddComponent<BoxCollider>().enabled = false;
		return tween;
	}
}
