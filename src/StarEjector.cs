/*
 * At random intervals, spawns a random star prefab as a child at a random x within plus or minus
 * radius. Each star gets a random spin on its first child, a random scale and speed, and the
 * shared maxDistance, all set on its Star component.
 */
using UnityEngine;

public class StarEjector : MonoBehaviour 
{
	public float radius;
	public GameObject[] stars;
	public float minDuration;
	public float maxDuration;
	public float minSize;
	public float maxSize;
	public float minSpeed;
	public float maxSpeed;
	public float maxDistance;
	
	private float mDuration;

	private GameObject randomStar{get{return stars[Random.Range(0, stars.Length)];}}
	private float duration{get{return Random.Range(minDuration, maxDuration);}}
	private float speed{get{return Random.Range(minSpeed, maxSpeed);}}
	private float size{get{return Random.Range(minSize, maxSize);}}
	private Vector3 randomPosition{get{return new Vector3(Random.Range(-radius, radius), 0, 0);}}
	// Use this for initialization
	void Start () 
	{
		mDuration = duration;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mDuration > 0f)
		{
			mDuration -= Time.deltaTime;
		}
		else
		{
			GameObject star = Instantiate (randomStar);
			// The parent is set first, so the local position and rotation that follow are relative
			// to the ejector.
			star.transform.parent = transform;
			star.transform.localPosition = randomPosition;
			star.transform.localRotation = Quaternion.identity;
			// The prefab needs at least one child; the integer Random.Range gives 0 to 359
			// degrees, and the root keeps identity rotation.
			star.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
			star.transform.localScale = Vector3.one * size;
			Star script = star.GetComponent<Star>();
			script.speed = speed;
			script.maxDistance = maxDistance;
			mDuration = duration;
		}		
	}

	/// <summary>
	/// Draws the spawn line in the editor, from -radius to radius along local x.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawLine (transform.TransformPoint (new Vector3 (-radius, 0, 0)), transform.TransformPoint (new Vector3 (radius, 0, 0)));
	}
}
