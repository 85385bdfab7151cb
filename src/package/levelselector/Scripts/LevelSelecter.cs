/*
 * Runs a level-select screen. While the camera is idle, Escape or clicking the arrowBack object
 * requests scene 0. Holding Fire1 over an Orbox whose Lvl starCount is above -1 picks scene level
 * + 1, which loads when the button is released. Clicking a numbered arrow starts a camera slide
 * along x, and Update moves the camera in steps without reading input until it arrives. OnGUI
 * waits for the loading flag, then draws the loading texture centred and calls
 * Application.LoadLevel with targetLevel.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelecter : MonoBehaviour {

	public Camera cam;
	public Texture2D loading_texture;	
	
	private bool loading;
	/// <summary>
	/// Scene index handed to LoadLevel; 0 also means no level was picked, which the release check
	/// relies on.
	/// </summary>
	private int targetLevel;
	private float currentX;
	private float targetX;
	/// <summary>
	/// Per-frame x increment, fixed at click time as one twentieth of the remaining distance.
	/// </summary>
	private float stepX;
	private bool camMoving;

	public virtual void Start(){
		loading = false;
		targetLevel = 0;
		camMoving = false;
	}

	public virtual void Update(){
		if (!camMoving){
			if (!loading){
				if (Input.GetKeyDown(KeyCode.Escape)){
					targetLevel = 0;
					loading = true;
				}
			
				if (Input.GetButton("Fire1")){
					// Cleared on every held frame, so targetLevel stays nonzero only if the last
					// held frame's ray hit a selectable level box.
					targetLevel = 0;
					Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			    	var hit = new RaycastHit();
			    	if (Physics.Raycast(ray, out hit, 100)){
						if (hit.collider.tag == "Orbox"){
							Lvl levelScript = (Lvl)hit.collider.GetComponent(typeof(Lvl));
							// For example, a box with level 2 and starCount 0 gives targetLevel 3,
							// while starCount -1 leaves it at 0.
							if (levelScript.starCount > -1)
								targetLevel = levelScript.level + 1;
						}
						if (hit.collider.name == "arrow1"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 40;
							// Example: camera at x 30 with target 40 gives stepX 0.5, so the slide
							// takes about twenty frames.
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow2"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 30;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow3"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 50;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow4"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 40;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow5"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 60;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow6"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 50;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow7"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 70;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow8"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 60;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow9"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 80;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow10"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 70;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow11"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 90;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrow12"){
							if (!audio.isPlaying) audio.Play();
							currentX = cam.transform.position.x;
							targetX = 80;
							stepX = (targetX-currentX) / 20;
							camMoving = true;
						}
					
						if (hit.collider.name == "arrowBack"){
							// Unlike a level box, this loads at once without waiting for the
							// release.
							targetLevel = 0;
							loading = true;
						}
					}
				}
				if (Input.GetButtonUp("Fire1") && targetLevel != 0)
					loading = true;
			}
	
		}
		else {
			// Steps while more than one step remains, then snaps to targetX. Example: with 0.4
			// left and a step of 0.5, the camera is set exactly to the target and input resumes.
			if (Mathf.Abs(targetX-cam.transform.position.x) > Mathf.Abs(stepX)){
				float x = cam.transform.position.x + stepX;
				Vector3 v = cam.transform.position;
				v.x = x;
				cam.transform.position = v;
			}
			else {
				float x = targetX;
				Vector3 v = cam.transform.position;
				v.x = x;
				cam.transform.position = v;
				camMoving = false;
			}
		}
	}

	
	public virtual void OnGUI(){

		if (loading == true)
		{
			drawPic(Screen.width/2, Screen.height/2, loading_texture); 
			Application.LoadLevel (targetLevel);
		}
	}
	
	public virtual void drawPic(int x, int y, Texture2D pic)
        {
              float w=0;
              float h=0;
              // Subtracts half the texture size so (x, y) is the centre: a 200x100 texture on an
              // 800x600 screen is drawn at 300, 250.
              w = x - pic.width/2;
              h = y - pic.height/2 ;
              GUI.DrawTexture( new Rect( w,h,pic.width,pic.height),pic);
        }
}
