/*
 * Splits each text asset on spaces into a list of clip names, and GameManager's GameStart picks
 * one list at random as the notes played on hits.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
	public static MusicManager instance;
	
	public TextAsset[] musicTexts;
	
	public string[][] musics;
	
	public string[] randomMusic
	{
		get{return musics[Random.Range(0, musics.Length)];}
	}
	
	
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		GetMusic();		
	}
	
	private void GetMusic()
	{
		musics = new string[musicTexts.Length][];
		
		for(int k = 0; k < musicTexts.Length; k++)
		{
			musics[k] = musicTexts[k].text.Split(' ');
		}
	}
}
