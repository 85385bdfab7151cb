using UnityEngine;

[System.Serializable]
public class zip : MonoBehaviour {
	
	/// <summary>
	/// Assigned pieces are used as given; bricks must hold at least four entries.
	/// </summary>
	public GameObject trigger;			//the cube activating the movement
	public GameObject[] bricks;			//the continuous brick platform
	public GameObject cloneBrick;		//the piece created from the block
	
	private float calculate_frame_time;
	private float calculateTime = 0.05f;
	private bool activated;
	private float delta = 0.1f;
	private float total = 0.0f;
	
	// Initialization
	public void  Start (){
		activated = false;
	}
	
	// Update logic
	public void  Update (){
		if(activated == true){
			calculate_frame_time += Time.deltaTime;
                
            if( calculate_frame_time > calculateTime ) {//we do calculations based on time not updates
				//update the values by a small amount
				if(total < 1){
					// Each 0.05 s tick adds 0.1, so the bricks slide roughly one unit over about
					// ten ticks.
					total += 0.1f;
					// The first two bricks move toward -x and the last two toward +x, so the
					// platform opens apart from the middle.
					Vector3 position = bricks[0].transform.localPosition;
					position.x = position.x - 0.1f;
					bricks[0].transform.localPosition = position;
					position = bricks[1].transform.localPosition;
					position.x = position.x - 0.1f;
					bricks[1].transform.localPosition = position;
					position = bricks[2].transform.localPosition;
					position.x = position.x + 0.1f;
					bricks[2].transform.localPosition = position;
					position = bricks[3].transform.localPosition;
					position.x = position.x + 0.1f;
					bricks[3].transform.localPosition = position;
				}else{
					//turn off our trigger
					gameObject.SetActiveRecursively(false);
					//clone our piece
					Instantiate(cloneBrick, transform.position, Quaternion.identity);
				}
				
				// Resetting drops the overshoot, keeping ticks at least 0.05 s apart.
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
			//play audio
			audio.Play();
			//activate us
			trigger.SetActiveRecursively(false);
			// Never cleared, so the sequence runs only once.
			activated = true;
		}
	}
}
