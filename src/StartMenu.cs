/*
 * Each mode button sets GameManager's mode and turns the dial toward that mode. When the turn
 * ends, the start screen fades out, and when that ends the screen is deactivated and a game
 * begins.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour 
{
	public static StartMenu instance;
	public TweenRotation modeTween;
	public TweenAlpha startTween;

	void Awake()
	{
		instance = this;
	}
	
	
	public void BeginClassic()
	{
		ModeSelect(0);
	}
	
	public void BeginArcade()
	{
		ModeSelect(1);
	}
	
	public void BeginBuddhist()
	{
		ModeSelect(2);
	}
	
	public void BeginRelay()
	{
		ModeSelect(3);
	}
	
	private void ModeSelect(int mode)
	{
		GameManager.instance.gameMode = (GameMode)mode;
		modeTween.from = modeTween.transform.localEulerAngles;
		// Mode 0 gives -45 degrees, 1 gives 45, 2 gives 135 and 3 gives 225.
		modeTween.to = new Vector3(0, 0, -45 + 90 * mode);
		modeTween.ResetToBeginning();
		modeTween.PlayForward();
		
		modeTween.onFinished.Clear();
		modeTween.AddOnFinished(new EventDelegate(this, "StartHide"));
	}
	
	public void StartHide()
	{
		startTween.PlayForward();
		startTween.onFinished.Clear();
		startTween.AddOnFinished(new EventDelegate(this, "GameStart"));
	}
	
	public void StartShow()
	{
		gameObject.SetActive(true);
		startTween.onFinished.Clear();
		// Callbacks are cleared first, so fading back in doesn't start another game.
		startTween.PlayReverse();
	}
	
	private void GameStart()
	{
		ResetStart();
		gameObject.SetActive(false);
		GameManager.instance.GameStart();
	}
	
	private void ResetStart()
	{
		// The next turn takes its from angle from the current rotation, so resetting here makes it
		// start at zero.
		modeTween.transform.localEulerAngles = Vector3.zero;
	}	
}
