/*
 * Fades and grows the attached object in 0.1-second steps: alpha drops 0.1 per step down to 0 and
 * uniform scale rises 0.15 up to 3.
 */
using System;
using UnityEngine;

[Serializable]
public class explode : MonoBehaviour {
	private float calculate_frame_time;
	private float calculateTime = 0.1f;
	private float alfa = 1;
	private float scale = 0.5f;

	public void Update () {
		calculate_frame_time += Time.deltaTime;
		if(calculate_frame_time > calculateTime){
			renderer.material.color = new Color(1, 1, 1, alfa);
			transform.localScale = new Vector3(scale, scale, scale);
			alfa -= 0.1f;
			if(alfa < 0) alfa = 0;
			scale += 0.15f;
			if(scale > 3) scale = 3;
			calculate_frame_time = 0;
		}
	}
}
