using UnityEngine;

public class ProgressBar : MonoBehaviour 
{
	public UISprite foreground;
	
	private float mProgress;
	
	/// <summary>
	/// Value is a fill fraction, expected in 0..1 for the sprite.
	/// </summary>
	public float progress
	{
		get{return mProgress;}
		set
		{
			// Skips redundant fill updates when the value is unchanged.
			if(value != mProgress)
			{
				foreground.fillAmount = value;
				mProgress = value; 
			}
		}
	}
}
