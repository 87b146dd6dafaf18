using UnityEngine;

/// <summary>
/// Order matters: StartMenu casts indices 0 to 3 to these values.
/// </summary>
public enum GameMode{ClassicMode, ArcadeMode, BuddhistMode, RelayMode}

public delegate void Event0();

/// <summary>
/// Plays a game of the chosen mode: counts score and time, moves the bars and shows the result.
/// Hit and Miss take a tile's click, as a button's does.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	
	public GameMode gameMode;
	public string playerID;
	public string playerName;
	/// <summary>
	/// Lower time is better; float.MaxValue means no record.
	/// </summary>
	public float highOfClassic = float.MaxValue;
	public int highOfArcade;
	public int highOfBuddhist;
	public int highOfRelay;
	
	public ScoreBar scoreBar;
	public TimeBar timeBar;
	public ProgressBar progressBar;
	public Result result;
	public AudioSource audioSource;
	public int goal = 50;
	public float timeLimit = 30;
	
	private bool playing;
	private string[] music;
	private int note;
	
	void Awake()
	{
		instance = this;
	}
	
	public void GameStart()
	{
		music = MusicManager.instance.randomMusic;
		note = 0;
		scoreBar.score = 0;
		timeBar.time = gameMode == GameMode.BuddhistMode || gameMode == GameMode.RelayMode ? timeLimit : 0;
		progressBar.progress = 0;
		playing = true;
	}
	
	/// <summary>
	/// Classic and arcade count the time up; time mode and relay count it down and end at 0.
	/// </summary>
	void Update()
	{
		if(!playing)
		{
			return;
		}
		if(gameMode == GameMode.ClassicMode || gameMode == GameMode.ArcadeMode)
		{
			timeBar.time += Time.deltaTime;
		}
		else if(timeBar.time > Time.deltaTime)
		{
			timeBar.time -= Time.deltaTime;
		}
		else
		{
			timeBar.time = 0;
			GameOver(false);
		}
	}
	
	public void Hit()
	{
		if(!playing)
		{
			return;
		}
		audioSource.PlayOneShot(Resources.Load<AudioClip>(music[note]));
		note = (note + 1) % music.Length;
		scoreBar.score++;
		if(gameMode == GameMode.ClassicMode)
		{
			progressBar.progress = (float)scoreBar.score / goal;
			if(scoreBar.score >= goal)
			{
				GameOver(false);
			}
		}
		else if(gameMode == GameMode.RelayMode)
		{
			// The bar fills once per goal, and each fill puts the time back to the limit.
			progressBar.progress = (float)(scoreBar.score % goal) / goal;
			if(scoreBar.score % goal == 0)
			{
				timeBar.time = timeLimit;
			}
		}
	}
	
	/// <summary>
	/// A wrong tile ends the game; a classic game is then failed.
	/// </summary>
	public void Miss()
	{
		if(playing)
		{
			GameOver(gameMode == GameMode.ClassicMode);
		}
	}
	
	private void GameOver(bool failed)
	{
		playing = false;
		switch(gameMode)
		{
		case GameMode.ClassicMode:
			if(!failed && timeBar.time < highOfClassic)
			{
				highOfClassic = timeBar.time;
				DataBaseConnector.instance.SaveHigh(playerID, playerName, gameMode, highOfClassic);
			}
			result.Show("经典模式", failed ? "失败" : timeBar.time.ToString("0.000") + "s", highOfClassic == float.MaxValue ? "无" : highOfClassic.ToString("0.000") + "s");
			break;
		case GameMode.ArcadeMode:
			result.Show("街机模式", scoreBar.score.ToString(), NewHigh(ref highOfArcade));
			break;
		case GameMode.BuddhistMode:
			result.Show("时间模式", scoreBar.score.ToString(), NewHigh(ref highOfBuddhist));
			break;
		case GameMode.RelayMode:
			result.Show("接力模式", scoreBar.score.ToString(), NewHigh(ref highOfRelay));
			break;
		}
	}
	
	/// <summary>
	/// A higher score replaces the mode's high and is saved.
	/// </summary>
	private string NewHigh(ref int high)
	{
		if(scoreBar.score > high)
		{
			high = scoreBar.score;
			DataBaseConnector.instance.SaveHigh(playerID, playerName, gameMode, high);
		}
		return high.ToString();
	}
}
