// Stand-in for the NGUI interface library, which can't be had here: only the members the game calls.
// Labels and sprites keep their values and nothing is drawn; tweens run on the engine stand-in's frames.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public int width, height; public float fillAmount; }

/// <summary>
/// Calls a parameterless method of its target by name, as a button's click or a tween's end does.
/// </summary>
public class EventDelegate
{
	private MonoBehaviour target;
	private string method;
	public EventDelegate(MonoBehaviour target, string method) { this.target = target; this.method = method; }
	public void Execute() { Engine.Call(target, method); }
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public float tweenFactor;
	public Direction direction = Direction.Forward;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public UITweener() { enabled = false; }
	public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
	public void PlayForward() { direction = Direction.Forward; enabled = true; }
	public void PlayReverse() { direction = Direction.Reverse; enabled = true; }
	public void ResetToBeginning() { tweenFactor = direction == Direction.Forward ? 0 : 1; Apply(tweenFactor); }
	protected abstract void Apply(float factor);

	/// <summary>
	/// Moves the factor toward the direction's end; there the tween disables itself and runs onFinished from a copy.
	/// </summary>
	void Update()
	{
		tweenFactor = System.Math.Clamp(tweenFactor + (int)direction * Time.deltaTime / duration, 0f, 1f);
		Apply(tweenFactor);
		if(tweenFactor == (direction == Direction.Forward ? 1 : 0))
		{
			enabled = false;
			new List<EventDelegate>(onFinished).ForEach(d => d.Execute());
		}
	}
}

public class TweenAlpha : UITweener
{
	public float from, to, value;
	protected override void Apply(float factor) { value = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float factor) { transform.localEulerAngles = from + (to - from) * factor; }
}
