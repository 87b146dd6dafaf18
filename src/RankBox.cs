/*
 * Shows a top-ten table, plus the player's own rank and best, for one of four modes. GetData fills
 * per-mode name, score and rank fields through DataBaseConnector, and UpdateRank reads those
 * arrays to fill the labels. ModeLeft and ModeRight step the shown mode and redraw.
 */
using UnityEngine;

public class RankBox : MonoBehaviour 
{	
	public static RankBox instance;
	
	public UILabel[] labelNames;
	public UILabel[] labelScores;
	public UILabel labelMyRank;
	public UILabel labelMyName;
	public UILabel labelMyScore;
	public UILabel labelMode;
	
	private string[] nameClassic;
	private string[] nameArcade;
	private string[] nameBuddhist;
	private string[] nameRelay;
	private float[] scoreClassic;
	private int[] scoreArcade;
	private int[] scoreBuddhist;
	private int[] scoreRelay;
	private int rankClassic;
	private int rankArcade;
	private int rankBuddhist;
	private int rankRelay;
	
	/// <summary>
	/// Values 0 to 3 follow the GameMode order: classic, arcade, buddhist, relay.
	/// </summary>
	private int mode;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		UpdateRank();
	}

	public void GetData()
	{
		// CheckData writes all twelve rank, name and score fields by reference for the current
		// player ID.
		DataBaseConnector.instance.CheckData(GameManager.instance.playerID, ref rankClassic, ref rankArcade, ref rankBuddhist, ref rankRelay, ref nameClassic, ref nameArcade, ref nameBuddhist, ref nameRelay, ref scoreClassic, ref scoreArcade, ref scoreBuddhist, ref scoreRelay);
	}
	
	private void UpdateRank()
	{
		labelMyName.text = GameManager.instance.playerName;
		switch(mode)
		{
		case 0:
			labelMode.text = "经典模式";
			SetLabel(nameClassic, ToString(scoreClassic));
			labelMyScore.text = GameManager.instance.highOfClassic == float.MaxValue ? "无" : GameManager.instance.highOfClassic.ToString("0.000") + "s";
			// A rank of 0 shows the out-of-ranking text instead of a place number.
			labelMyRank.text = rankClassic == 0 ? "万名之外" : rankClassic + "名";
			break;
		case 1:
			labelMode.text = "街机模式";
			SetLabel(nameArcade, ToString(scoreArcade));
			labelMyScore.text = GameManager.instance.highOfArcade.ToString();
			labelMyRank.text = rankArcade == 0 ? "万名之外" : rankArcade + "名";
			break;
		case 2:
			labelMode.text = "时间模式";
			SetLabel(nameBuddhist, ToString(scoreBuddhist));
			labelMyScore.text = GameManager.instance.highOfBuddhist.ToString();
			labelMyRank.text = rankBuddhist == 0 ? "万名之外" : rankBuddhist + "名";
			break;
		case 3:
			labelMode.text = "接力模式";
			SetLabel(nameRelay, ToString(scoreRelay));
			labelMyScore.text = GameManager.instance.highOfRelay.ToString();
			labelMyRank.text = rankRelay == 0 ? "万名之外" : rankRelay + "名";
			break;
		}
	}
	
	private string[] ToString(int[] scores)
	{
		string[] str = new string[scores.Length];
		
		for(int i = 0; i < scores.Length; i++)
		{
			str[i] = scores[i].ToString();
		}
		return str;
	}
	
	/// <summary>
	/// Classic scores are times, and float.MaxValue means none, shown as "无"; otherwise 12.5
	/// becomes "12.500s".
	/// </summary>
	private string[] ToString(float[] scores)
	{
		string[] str = new string[scores.Length];
		
		for(int i = 0; i < scores.Length; i++)
		{
			str[i] = scores[i] == float.MaxValue ? "无" : scores[i].ToString("0.000") + "s";
		}
		return str;		
	}
	
	
	
	public void ModeLeft()
	{
		// Wraps around, so stepping left from 0 goes to 3, and ModeRight turns 3 back into 0.
		mode = mode == 0 ? 3 : mode - 1;
		UpdateRank();
	}
	
	public void ModeRight()
	{
		mode = mode == 3 ? 0 : mode + 1;
		UpdateRank();
	}

	/// <summary>
	/// Fills exactly ten label pairs, so names, scores, labelNames and labelScores each need at
	/// least ten entries.
	/// </summary>
	private void SetLabel(string[] names, string[] scores)
	{
		for(int k = 0; k < 10; k++)
		{
			labelNames[k].text = names[k];
			labelScores[k].text = scores[k];
		}	
	}	
}
