using UnityEngine;

public class MoveForward : MonoBehaviour 
{
	public float speed;
	public float acceleration;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Speed grows linearly, so the sprite accelerates; a negative acceleration slows it and
		// can reverse direction.
		speed += acceleration * Time.deltaTime * Time.timeScale;
		// Moves along local down, scaled by timeScale again on top of deltaTime.
		transform.Translate(Vector3.down * speed * Time.deltaTime * Time.timeScale);
	}
}
