using UnityEngine;

[System.Serializable]
public class portal : MonoBehaviour {
	
	public GameObject otherPortal;
	public GameObject glow;
	
	private bool activated;
	private float calculate_frame_time;
	private float calculateTime = 0.05f;
	private int step;
	
	// Initialization
	public void  Start (){
		activated = false;
	}
	
	// Update logic
	public void  Update (){
		
		//check if we are activated
		if(activated == true){
			calculate_frame_time += Time.deltaTime;
                
            if( calculate_frame_time > calculateTime ) {
				//new frame
				step++;
				// Glow stays on for 21 ticks after activation, a little over a second at 0.05 s
				// per tick.
				if(step > 20){//good size
					glow.SetActiveRecursively(false);
					activated = false;
					step = 0;
				}
						
				// Resetting to zero drops the overshoot, so ticks are never closer than 0.05 s
				// whatever the frame rate.
				calculate_frame_time = 0;
			}
		}
	}
	
	// OnTriggerEnter
	// Arguments:
	// collider: the other collider
	public void  OnTriggerEnter ( Collider collider ){
		//check if we are not activated
		if(activated == false){
			// Both ends light up before the move, so arriving inside the other portal doesn't send
			// the collider straight back.
			activatePortal();
			portal oppPortal = (portal)otherPortal.GetComponent(typeof(portal));
			oppPortal.activatePortal();
			//swap position
			Vector3 position = collider.transform.position;
			// Only x and z come from the other portal; the collider keeps its own height.
			position.x = otherPortal.transform.position.x;
			position.z = otherPortal.transform.position.z;
			collider.transform.position = position;
		}
	}
	
	public void  activatePortal (){
		glow.SetActiveRecursively(true);
		activated = true;
		step = 0;
	}
}
