// Stand-in for the ad service, which is not rebuilt: no ad network; each call prints what it did.
using UnityEngine;

public class Demo : MonoBehaviour
{
	public static Demo instance;
	void Awake() { instance = this; }
	public void HideADBanner() { System.Console.WriteLine("ad: banner hidden"); }
	public void ShowSpotAD() { System.Console.WriteLine("ad: spot ad shown"); }
}
