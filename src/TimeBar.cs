using UnityEngine;

public class TimeBar : MonoBehaviour {
	
	public UILabel label;
	
	private float mTime;
	
	public float time
	{
		get{return mTime;}
		set
		{
			if(value != mTime)
			{
				// Shown with three decimals, e.g. 3.2 becomes "3.200".
				label.text = value.ToString("0.000");
				mTime = value;
			}
		}
	}
}
