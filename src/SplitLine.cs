/*
 * After a random wait between minInterval and maxInterval, restarts one randomly chosen position
 * tween from its beginning, then draws a new wait.
 */
using UnityEngine;

public class SplitLine : MonoBehaviour 
{
	public TweenPosition[] tps;
	
	public float minInterval;
	public float maxInterval;
	private float interval;
	
	private float randomInterval{get{return Random.Range(minInterval, maxInterval);}}
	private TweenPosition randomtp{get{return tps[Random.Range(0, tps.Length)];}}
	// Use this for initialization
	void Start () 
	{
		interval = randomInterval;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(interval > 0f)
		{
			// With timeScale at 0 the countdown stops.
			interval -= Time.deltaTime * Time.timeScale;
		}
		else
		{
			TweenPosition tp = randomtp;
			tp.ResetToBeginning();
			tp.PlayForward();
			interval = randomInterval;
		}
	}
}
