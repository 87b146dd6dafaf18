using UnityEngine;

public class LoopRotation : MonoBehaviour 
{
	public float speed;
	private float zAngle;
	// Use this for initialization
	void Start () 
	{
		// Random.Range with int arguments returns an int in 0..359, so each instance starts at a
		// different whole-degree angle.
		zAngle = Random.Range(0, 360);
	}	
	// Update is called once per frame
	void Update () 
	{
		// Keeps the angle from growing without bound; it may briefly exceed 360 for one frame.
		if (zAngle > 360)
		{
			zAngle -= 360;
		}
		zAngle += Time.deltaTime * Time.timeScale * speed;
		transform.localEulerAngles = new Vector3(0, 0, zAngle);
	}
}
