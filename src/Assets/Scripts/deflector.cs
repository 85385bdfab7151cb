/*
 * Turns an object entering this trigger through a right angle, chosen by this deflector's tag and
 * the object's main.moving code. On entry it centres the object on the deflector in x and z and
 * zeroes its velocity. It then pushes the object with 300 along the new axis and freezes the other
 * horizontal axis. The ucgen collider is disabled on entry, and Update enables it again once step
 * passes 20; until then, further entries are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class deflector : MonoBehaviour {
	public Collider ucgen;
	
	private bool activated;
	private float calculate_frame_time;
	/// <summary>
	/// Tick length in seconds. With the step &gt; 20 test, ucgen returns after 21 ticks, so at
	/// least about 1.05 seconds.
	/// </summary>
	private float calculateTime = 0.05f;
	private int step;
	
	public void Start () {
		activated = false;
	}
	
	public void Update () {
		if(activated){
			calculate_frame_time += Time.deltaTime;
			if(calculate_frame_time > calculateTime){
				step++;
				
				if(step > 20){
					activated= false;
					ucgen.enabled = true;
					step = 0;
				}
				
				calculate_frame_time = 0;
			}
		}
	}
	
	public void OnTriggerEnter (Collider collider) {
		if(!activated){
			activated = true;
			ucgen.enabled = false;
			step = 0;
			
			
			// Moving the object onto the deflector's x and z and zeroing its velocity lets the new
			// push start from rest on the deflector's axis.
			Vector3 position = collider.transform.position;
			position.x = transform.position.x;
			position.z = transform.position.z;
			collider.transform.position = position;
			Vector3 velocity = collider.rigidbody.velocity;
			velocity.x = 0;
			velocity.y = 0;
			velocity.z = 0;
			collider.rigidbody.velocity = velocity;
			
			main script = (main)collider.GetComponent(typeof(main));
			
			// Codes match main: 1 pushes +z, 2 pushes -z, 3 pushes -x, 4 pushes +x. Each branch's
			// first if sets a code that its second if does not test, so one entry turns the object
			// only once. Any other code leaves the object stopped here.
			if(tag=="solUst"){
				if(script.moving == 4){
					script.moving = 1;
					collider.rigidbody.AddForce(0,0,300);
					collider.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
				}
				if(script.moving == 2){
					script.moving = 3;
					collider.rigidbody.AddForce(-300,0,0);
					collider.rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
			else if(tag=="sagUst"){
				if(script.moving == 3){
					script.moving = 1;
					collider.rigidbody.AddForce(0,0,300);
					collider.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
				}
				if(script.moving == 2){
					script.moving = 4;
					collider.rigidbody.AddForce(300,0,0);
					collider.rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
			else if(tag=="solAlt"){
				if(script.moving == 4){
					script.moving = 2;
					collider.rigidbody.AddForce(0,0,-300);
					collider.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
				}
				if(script.moving == 1){
					script.moving = 3;
					collider.rigidbody.AddForce(-300,0,0);
					collider.rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
			else if(tag=="sagAlt"){
				if(script.moving == 3){
					script.moving = 2;
					collider.rigidbody.AddForce(0,0,-300);
					collider.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
				}
				if(script.moving == 1){
					script.moving = 4;
					collider.rigidbody.AddForce(300,0,0);
					collider.rigidbody.constraints =  RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			}
		}
	}
}
