/*
 * Jitters the texture's vertical offset for 30 frames of every 121-frame cycle, then resets it,
 * playing audio once per burst on GameName.
 */
using System;
using UnityEngine;

[Serializable]
public class flicker : MonoBehaviour {
	public int step;
	public bool soundPlay;

	public void Update () {
		if(step > 90){
			// Integer arguments give whole numbers 0–9, so the offset ranges 0 to 0.09.
			float num = UnityEngine.Random.Range(0, 10);
			num /= 100;
			renderer.material.mainTextureOffset = new Vector2(0, num);
			if(!soundPlay){
				soundPlay = true;
				if(this.name == "GameName") audio.Play();
			}
		}
		
		step++;
		if(step > 120){
			step = 0;
			renderer.material.mainTextureOffset = new Vector2(0, 0);
			soundPlay = false;
		}
	}
}
