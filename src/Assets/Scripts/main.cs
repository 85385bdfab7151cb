/*
 * Moves an object across a board one axis at a time from an on-screen pad, and stops it on
 * whole-unit points when it hits bricks. GameState 0 waits for a first click; in state 1, input
 * counts only while moving is 0. Collision handlers either reset moving to 0 or keep the object
 * going. Update watches the position for falling off the board or rising out after the exit, and
 * saves the star count. OnGUI draws the controls and performs any level load that Update
 * requested.
 */
using System;
using UnityEngine;

[Serializable]
public class main : MonoBehaviour {

	/// <summary>
	/// GUI scale is min(width, height)/480. For a 960x640 screen, pS = 640/480 ≈ 1.333 and pS2 ≈
	/// 0.667. Every hit area and drawn size is a 480-based size times this.
	/// </summary>
	private float pS;
	private float pS2;
	
	/// <summary>
	/// 0 waits for the first Fire1 release and 1 is play; no other value is ever set.
	/// </summary>
	private int GameState;
	private bool Loading;
	
	public Texture2D pad;
	public Texture2D[] camIcons;
	public Texture2D topPanel;
	
	/// <summary>
	/// 0 means at rest and accepting input; 1 pushes +z, 2 pushes -z, 3 pushes -x, 4 pushes +x. It
	/// is public so that deflector can read and change it.
	/// </summary>
	public int moving;
	private int direction;
	
	private int nextLevel;
	
	private int camType;
	
	private int myStars;
	public GameObject mirror;
	public GameObject peritozu1;
	public GameObject peritozu2;
	
	public GameObject[] finalText;
	public GameObject[] finalStars;
	
	public Camera pCam;
	
	public void Start () {
		
		myStars = 0;
		GameState = 0;
		Loading = false;
		camType = 0;
		moving = 0;
		
		if((Screen.width/480.0f) >= (Screen.height/480.0f)){
			pS = Screen.height/480.0f;
		}
		else {
			pS = Screen.width/480.0f;
		}
		
		pS2 = pS/2.0f;
		
		print(pS);
		print(pS2);
		
	}
	
	public void Update () {
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}
		
		switch (GameState) {
			case 0:
				if (Input.GetButtonUp("Fire1")) {
					GameState = 1;
					GameObject.Find("TextHolder").SetActiveRecursively(false);
				}
				break;
			case 1:
			// Input counts only at rest, so a push cannot be redirected mid-move.
			if(moving==0){
				if(Input.GetButtonUp("Fire1")){
					// Input.mousePosition measures y up from the bottom edge, which is where the
					// pad and camera icon are drawn. This 40–80 by 136–168 box toggles pCam.
					if(40*pS < Input.mousePosition.x && Input.mousePosition.x < 80*pS ){
						if( 136*pS < Input.mousePosition.y && Input.mousePosition.y < 168*pS){
							if(camType==0){
								camType = 1;
								pCam.camera.enabled = false;
							
							
							}else{
								camType = 0;
								pCam.camera.enabled = true;
							}
						}
					}
					// The top panel's corner sits at the screen's top-left and its height is
					// topPanel.height*pS. A release in its upper half reloads this level; a
					// release in its lower half loads level 1.
					if(Input.mousePosition.x < topPanel.width*pS){
						if(Input.mousePosition.y > Screen.height-topPanel.height*pS2){
							Application.LoadLevel(Application.loadedLevel);
						}					
					}
					if(Input.mousePosition.x < topPanel.width*pS){
						if(Input.mousePosition.y < Screen.height-topPanel.height*pS2){
							if(Input.mousePosition.y > Screen.height-topPanel.height*pS){
								Application.LoadLevel(1);
							}					
						}					
					}
				}

				// Holding Fire1 on a pad quadrant, each 40 scaled units wide, pushes with 300
				// along one axis. It also freezes Y and the other horizontal axis, so the object
				// travels straight.
				if (Input.GetButton("Fire1")) {
					float x = Input.mousePosition.x;
					float y = Input.mousePosition.y;
					
					if(x < 40*pS && y > 40*pS && y < 80*pS){
						rigidbody.AddForce(-300,0,0);
						moving = 3;
						rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					}
					if(x > 80*pS && x < 120*pS && y > 40*pS && y < 80*pS){
						rigidbody.AddForce(300,0,0);
						moving = 4;
						rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					}
					if(x > 40*pS && x < 80*pS && y > 80*pS && y < 120*pS){
						rigidbody.AddForce(0,0,300);
						moving = 1;
						rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
					}
					if(x > 40*pS && x < 80*pS && y < 40*pS){
						rigidbody.AddForce(0,0,-300);
						moving = 2;
						rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
					}
				}
			}else{
				// Leaving the 0–50 square in x or z unfreezes position, so the object can fall,
				// and hides mirror.
				if(transform.position.x < 0 || transform.position.x > 50 || transform.position.z < 0 || transform.position.z > 50){
					rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
					mirror.SetActiveRecursively(false);
				}else{
					int cellX = (int)transform.position.x;
					int cellY = (int)transform.position.z;
					// Within 0.2 above a whole unit in both x and z, peritozu2 emits; for example,
					// x 7.1 and z 3.15 trigger it.
					if(transform.position.x - cellX < 0.2f && transform.position.z - cellY < 0.2f){
						peritozu2.particleEmitter.emit = true;
						peritozu2.particleEmitter.emit = true;
					}					
				}

				// Below y -10, the current level reloads on the next OnGUI call.
				if(transform.position.y < -10){
					Loading = true;
					nextLevel = Application.loadedLevel;
				}
				
				// Passing y 40 follows the Exit launch. Stars are saved under "levelStars" plus
				// (level index - 1) only if they beat the stored value, which defaults to -1. The
				// next level's key is created at 0 if it is absent.
				if(transform.position.y > 40){
					if(PlayerPrefs.GetInt("levelStars"+(Application.loadedLevel-1),-1) < myStars){
						PlayerPrefs.SetInt("levelStars"+(Application.loadedLevel-1),myStars);
						PlayerPrefs.SetInt("lastLevel",Application.loadedLevel);
					}
					if(PlayerPrefs.GetInt("levelStars"+Application.loadedLevel,-1) < 0)
						PlayerPrefs.SetInt("levelStars"+Application.loadedLevel,0);
					nextLevel = Application.loadedLevel+1;
					Loading = true;
				}
				
				
				
				
			}
				break;
		}
	}
	
	public void OnGUI () {
		
		// Update only sets Loading; the LoadLevel call happens here, in place of drawing.
		if(!Loading){
			switch (GameState) {
				case 0:
					break;
				case 1:
					drawPic((int)(topPanel.width*pS2), (int)(topPanel.height*pS2), topPanel, pS, pS);
					drawPic((int)(pad.width*pS2), (int)(Screen.height - pad.height*pS - camIcons[camType].height*pS), camIcons[camType], pS, pS);
					drawPic((int)(pad.width*pS2), (int)(Screen.height - pad.height*pS2), pad, pS, pS);
					break;
			}
		}else{
			Application.LoadLevel(nextLevel);
		}
	}
	/// <summary>
	/// Draws pic scaled by percentageX and percentageY, with (x, y) as its centre in GUI
	/// coordinates, where y runs down from the top. For example, a 100-wide texture at x 100 with
	/// scale 2 spans 0 to 200.
	/// </summary>
	public void drawPic (int x, int y, Texture2D pic, float percentageX, float percentageY) {
		float ay;
		float ax;
		ax = x - pic.width * percentageX/2;
		ay = y- pic.height*percentageY/2;
		GUI.DrawTexture(new Rect(ax, ay, pic.width*percentageX, pic.height*percentageY), pic); // show stuff
	}
	
	
	/// <summary>
	/// Brick and tictac stop the object on the nearest whole-unit point and set moving to 0 so that
	/// input resumes. Star and zipper add another push in the current direction. Exit launches the
	/// object upward to end the level.
	/// </summary>
	public void OnCollisionEnter (Collision collision)
	{
		string obj = collision.collider.tag;
		if(obj == "Brick"){
			audio.Stop();
			collision.collider.audio.Play();
			Vector3 velocity = rigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			rigidbody.velocity = velocity;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			Vector3 position = transform.position;
			position.z = Mathf.Round(position.z);
			position.x = Mathf.Round(position.x);
			position.y = Mathf.Round(position.y);
			transform.position = position;
			Quaternion rotation = transform.rotation;
			rotation.x = 0;
			rotation.y = 0;
			rotation.z = 0;
			transform.rotation = rotation;
			peritozu1.particleEmitter.emit = false;
			peritozu2.particleEmitter.emit = false;
			moving = 0;
		}else if(obj == "Star"){
			// Copies of both emitters play at the star and are destroyed after 3 and 1 seconds;
			// the star itself is hidden, not destroyed.
			GameObject tozu = (GameObject)Instantiate(peritozu1, transform.position, Quaternion.identity);
			tozu.particleEmitter.emit = true;
			tozu.audio.Play();
			Destroy(tozu, 3);
			GameObject tozu2 = (GameObject)Instantiate(peritozu2, transform.position, Quaternion.identity);
			tozu2.particleEmitter.emit = true;
			Destroy(tozu2, 1);
			collision.collider.gameObject.SetActiveRecursively(false);
			
			if(moving==1)rigidbody.AddForce(0,0,300);
			if(moving==2)rigidbody.AddForce(0,0,-300);
			if(moving==3)rigidbody.AddForce(-300,0,0);
			if(moving==4)rigidbody.AddForce(300,0,0);
			
			myStars++;
			print(myStars);
		}else if(obj == "Exit"){
			
			if(camType == 1){
				camType = 0;
				pCam.camera.enabled = true;
			}
			
			audio.Stop();
			audio.Play();
			Vector3 velocity = rigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			rigidbody.velocity = velocity;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			Vector3 position = transform.position;
			position.z = Mathf.Round(position.z);
			position.x = Mathf.Round(position.x);
			position.y = Mathf.Round(position.y);
			transform.position = position;
			Quaternion rotation = transform.rotation;
			rotation.x = 0;
			rotation.y = 0;
			rotation.z = 0;
			transform.rotation = rotation;
			collision.collider.gameObject.SetActiveRecursively(true);
			peritozu1.particleEmitter.emit = true;
			peritozu2.particleEmitter.emit = true;
			// After the stop above, only rotation stays frozen, so the 1600 upward force can lift
			// the object past y 40, which Update treats as completion.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			mirror.SetActiveRecursively(false);
			rigidbody.AddForce(0,1600,0);
			// finalText[1] shows only for exactly 5 stars, and finalText[0] otherwise. Of
			// finalStars, the first myStars entries are shown, up to five.
			if(myStars == 5)
				finalText[1].SetActiveRecursively(true);
			else
				finalText[0].SetActiveRecursively(true);
			if(myStars > 0)
				finalStars[0].SetActiveRecursively(true);
			if(myStars > 1)
				finalStars[1].SetActiveRecursively(true);
			if(myStars > 2)
				finalStars[2].SetActiveRecursively(true);
			if(myStars > 3)
				finalStars[3].SetActiveRecursively(true);
			if(myStars > 4)
				finalStars[4].SetActiveRecursively(true);
			
		}else if(obj == "tictac"){
			audio.Stop();
			collision.collider.audio.Play();
			Vector3 velocity = rigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			rigidbody.velocity = velocity;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			Vector3 position = transform.position;
			position.z = Mathf.Round(position.z);
			position.x = Mathf.Round(position.x);
			position.y = Mathf.Round(position.y);
			transform.position = position;
			Quaternion rotation = transform.rotation;
			rotation.x = 0;
			rotation.y = 0;
			rotation.z = 0;
			transform.rotation = rotation;
			peritozu1.particleEmitter.emit = false;
			peritozu2.particleEmitter.emit = false;
			moving = 0;
		}else if(obj == "zipper"){
			// Zipper keeps the current direction and adds 300 more along it; at moving 0 nothing
			// is added.
			if(moving==1)rigidbody.AddForce(0,0,300);
			if(moving==2)rigidbody.AddForce(0,0,-300);
			if(moving==3)rigidbody.AddForce(-300,0,0);
			if(moving==4)rigidbody.AddForce(300,0,0);
		}
	}
}
