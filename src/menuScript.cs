using UnityEngine;

[System.Serializable]
public class menuScript : MonoBehaviour {
	
	//declarations
	public Material orange;					//material used to represent "pushed" or "Hover" text
	public Material gray;					//material used to represent resting text
	public GameObject[] affectedObjects;	//objects to change colors
	public Camera cam;						//camera used for picking menu items
	
	private int lastLevel;					//last level we played
	private int menuState;					//states of our menu
	private bool loading;					//if we are loading time
	
	public Texture2D loading_texture;	//picture shown while loading
	
	private bool []soundPlaying;	//whether a menu item's sound has been played
	
	// Initialization
	public void  Start (){
		soundPlaying = new bool[3];
		for(int i=0;i<3;i++)
			soundPlaying[i] = false;
		lastLevel = PlayerPrefs.GetInt("lastLevel", 3);
		menuState = 0;
		loading = false;
	}
	
	// Update logic
	public void  Update (){
		
		//if we are not loading any level
		if(loading == false){
			
			//check for actual mouse input
			if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
			if(Input.GetButton("Fire1")){
				affectedObjects[0].renderer.material = gray;
				affectedObjects[1].renderer.material = gray;
				affectedObjects[2].renderer.material = gray;
				affectedObjects[3].renderer.material = gray;
				affectedObjects[4].renderer.material = gray;
				affectedObjects[5].renderer.material = gray;
				menuState = 0;
				
				//raytrace stuff
				Ray ray = cam.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 100.0f)){
					if(hit.collider.tag == "Continue"){
						affectedObjects[0].renderer.material = gray;
						affectedObjects[1].renderer.material = gray;
						affectedObjects[2].renderer.material = orange;
						affectedObjects[3].renderer.material = orange;
						affectedObjects[4].renderer.material = gray;
						affectedObjects[5].renderer.material = gray;
						menuState = 1;
						if(!hit.collider.audio.isPlaying && !soundPlaying[0]){
							hit.collider.audio.Play();
							soundPlaying[0] = true;
						}
					}
					if(hit.collider.tag == "NewGame"){
						affectedObjects[0].renderer.material = orange;
						affectedObjects[1].renderer.material = orange;
						affectedObjects[2].renderer.material = gray;
						affectedObjects[3].renderer.material = gray;
						affectedObjects[4].renderer.material = gray;
						affectedObjects[5].renderer.material = gray;
						menuState = 2;
						if(!hit.collider.audio.isPlaying && !soundPlaying[1]){
							hit.collider.audio.Play();
							soundPlaying[1] = true;
						}
					}
				}
			}
			if(Input.GetButtonUp("Fire1")){
				soundPlaying[0] = false;
				soundPlaying[1] = false;
				soundPlaying[2] = false;
				if(menuState != 0)
					loading = true;
			}
		}
	}
	
	// execute GUI event
	public void OnGUI () {
		//if we are loading load the needed level
		if(loading == true){
			drawPic(Screen.width/2, Screen.height/2, loading_texture);
			switch(menuState){
				case 1:
					Application.LoadLevel(lastLevel);
				break;
				case 2:
					Application.LoadLevel(1);
					break;
				default:
		        break;
			}
		}
	}
	
	public void  drawPic (int x, int y, Texture2D pic){
		float sx;
		float sy;
		
		sx = x - pic.width / 2;//center x
		sy = y - pic.height / 2;//center y
		GUI.DrawTexture(new Rect(sx, sy, pic.width, pic.height), pic);
	}
}
