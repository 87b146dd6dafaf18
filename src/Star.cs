/*
 * Moves this sprite downward each frame and destroys it once its local height passes below the
 * negative of maxDistance, while its first child faces the main camera.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
	public float speed;
	public float maxDistance;
	
	/// <summary>
	/// Write-only; it sets width and height to the same value, so it relies on Awake having already
	/// stored the sprite.
	/// </summary>
	public int size{
		set{
			sprite.width = value;
			sprite.height = value;
		}
	}
	private UISprite sprite;
	void Awake(){
		sprite = GetComponent<UISprite>();
	}
	void Update () {
		transform.Translate(Vector3.down*speed*Time.deltaTime);
		if(transform.localPosition.y<-maxDistance){
			Destroy(gameObject);
		}
		transform.GetChild(0).LookAt(Camera.main.transform.position);
	}
}
