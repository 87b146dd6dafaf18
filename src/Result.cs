/*
 * The panel fades in on its own TweenAlpha, and when that ends ButtonShow captures a screenshot,
 * calls the ads and fades in three buttons. Their colliders are enabled only when the share fade
 * ends, so they can't be pressed mid-fade. TweenOut runs this in reverse, and the object is
 * deactivated when its fade-out finishes.
 */
using UnityEngine;

public class Result : MonoBehaviour 
{
	public UILabel labelTitle;
	public UILabel labelScore;
	public UILabel labelHigh;
	public TweenAlpha taShare;
	public TweenAlpha taReturn;
	public TweenAlpha taAgain;
	
	
	private TweenAlpha tweenA;
		
	// Use this for initialization
	void Awake () 
	{
		tweenA = GetComponent<TweenAlpha>();
	}
		
	public void Show(string title, string score, string high)
	{
		gameObject.SetActive(true);
		labelTitle.text = title;
		labelScore.text = score;
		labelHigh.text = high;
		// The same tween switches between ButtonShow and HideMe, so it is cleared first to keep a
		// single callback.
		tweenA.onFinished.Clear();
		tweenA.AddOnFinished(new EventDelegate(this, "ButtonShow"));
		tweenA.PlayForward();
	}
	
	public void Again()
	{
		TweenOut();
		// The new game starts at once while the panel is still fading out.
		GameManager.instance.GameStart();
	}
	
	public void TweenOut()
	{
		tweenA.onFinished.Clear();
		tweenA.AddOnFinished(new EventDelegate(this, "HideMe"));
		tweenA.PlayReverse();

		ButtonHide();
	}
	
	private void HideMe()
	{
		gameObject.SetActive(false);
	}
	
	private void ButtonShow()
	{	
		Demo.instance.HideADBanner();
		Demo.instance.ShowSpotAD();
		// The file name is fixed, so each capture overwrites the last one.
		Application.CaptureScreenshot("Screenshot1.png");
		taShare.gameObject.SetActive(true);
		taReturn.gameObject.SetActive(true);
		taAgain.gameObject.SetActive(true);
		taShare.onFinished.Clear();
		taShare.PlayForward();
		taReturn.PlayForward();
		taAgain.PlayForward();
		taShare.AddOnFinished(new EventDelegate(this, "TriggerOn"));
	}
	
	private void ButtonHide()
	{
		taShare.onFinished.Clear();
		taShare.AddOnFinished(new EventDelegate(this, "TriggerOff"));
		taShare.PlayReverse();
		taReturn.PlayReverse();
		taAgain.PlayReverse();
	}
	
	private void TriggerOn()
	{
		taShare.GetComponent<BoxCollider>().enabled = true;
		taReturn.GetComponent<BoxCollider>().enabled = true;
		taAgain.GetComponent<BoxCollider>().enabled = true;
	}
	
	private void TriggerOff()
	{
		taShare.GetComponent<BoxCollider>().enabled = false;
		taReturn.GetComponent<BoxCollider>().enabled = false;
		taAgain.GetComponent<BoxCollider>().enabled = false;

		// The buttons are deactivated only after the share fade-out ends.
		taShare.gameObject.SetActive(false);
		taReturn.gameObject.SetActive(false);
		taAgain.gameObject.SetActive(false);
	}
}
