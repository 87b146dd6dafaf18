/*
 * Shows the score on its label, updating the text only when the value changes.
 */
using UnityEngine;

public class ScoreBar : MonoBehaviour 
{
	public UILabel label;
	
	private int mScore;
	
	public int score
	{
		get{return mScore;}
		set
		{
			if(value != mScore)
			{
				label.text = value.ToString();
				mScore = value;
			}
		}
	}

}
