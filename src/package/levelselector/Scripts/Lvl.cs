using UnityEngine;

[System.Serializable]
public class Lvl : MonoBehaviour {
	
	public int level;			//the level this box opens
	public int starCount;		//stars saved for the level, -1 while it is locked
	
	// Initialization
	public void Start (){
		starCount = PlayerPrefs.GetInt("levelStars" + level, level == 1 ? 0 : -1);
	}
}
