/*
 * Drives a Rigidbody by setting its velocity each physics step from public movement flags, jump
 * state, gravity and yaw. XRot and YRot are kept in range here. Callers set the flags and call
 * Jump, and FixedUpdate turns them into one velocity in local space. That velocity is rotated by
 * XRot and replaces the previous one, so the body stops when no flag is set.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Rigidbody))]
public class MovementController : MonoBehaviour {
	
	public bool Flying;
	public bool MOVING_FORWARDS;
	public bool MOVING_BACKWARDS;
	public bool MOVING_LEFT;
	public bool MOVING_RIGHT;
	public bool MOVING_UP;
	public bool MOVING_DOWN;
	public bool Underwater;
	
	public float MoveSpeed = 5.0F;
	public float Gravity = 15.0F;
	
	public float JumpAmount;
	private DateTime lastJump = DateTime.Now;
	private int jumpDuration;
	
	public float XRot;
	public float YRot;
	
	void FixedUpdate(){
		
		// Pitch is clamped to [-90, 90] and yaw is wrapped once toward [-180, 180). For example,
		// XRot 200 becomes -160.
		if(YRot < -90){
			YRot = -90;
		}
		if(YRot > 90){
			YRot = 90;
		}
		if(XRot < -180){
			XRot += 360;
		}
		if(XRot >= 180) {
			XRot -= 360;
		}
		
		Vector3 velocity = Vector3.zero;
		Vector3 rotatedVelocity = Vector3.zero;
		
		// Apply gravity
		if(!Flying){
			// Underwater gravity is 5% of normal: 15 becomes 0.75.
			velocity.y -= (Underwater ? (Gravity * 0.05f) : Gravity);
		}
		

		float movemod = (Underwater ? (MoveSpeed * 0.5f) : MoveSpeed);
		
		// Jump
		if(JumpAmount > 0){
			TimeSpan diff = (DateTime.Now - lastJump);
			if(diff.TotalMilliseconds > jumpDuration){
				JumpAmount = 0;
			}else{
				JumpAmount -= 0.5f;
				// While the jump lasts, this value replaces the gravity term and shrinks by 0.5
				// each step. A Jump() of 10 gives 9.5 on the first step.
				velocity.y = (Underwater ? (JumpAmount * 0.25f) : JumpAmount);
			}
		}
		
		// Lateral movement
		if(MOVING_FORWARDS){ //Forwards
			// Forward wins over backward and left wins over right when both are set.
			velocity.z = movemod;
		}else if(MOVING_BACKWARDS){ //Backwards
			velocity.z = -movemod;
		}
		
		if(MOVING_LEFT){ //Left
			velocity.x = -movemod;
		}else if(MOVING_RIGHT){ //Right
			velocity.x = movemod;
		}
		
		// Swimming/flying movement
		if(Flying || Underwater){
			if(MOVING_UP){ //Up
				velocity.y += movemod;
			}
			if(MOVING_DOWN){ //Down
				velocity.y -= movemod;
			}
		}
		
		// Collision
		RaycastHit hit;
		// Downward velocity is cancelled once Terrain is within 1 unit (the body's half height)
		// below, so the rigidbody falls onto it and rests there instead of sinking.
		if((velocity.y < 0) && Physics.Raycast(transform.position, -Vector3.up, out hit, 1.0f) && (hit.transform.gameObject.tag == "Terrain")){
			velocity.y = 0;
		}
		
		// Apply
		if(velocity.sqrMagnitude > 0){
			// Only yaw is applied, so pitch never tilts the movement.
			rotatedVelocity = Quaternion.Euler(new Vector3(0, XRot, 0)) * velocity;
		}
		
		rigidbody.velocity = rotatedVelocity;
		
	}
	
	public void Jump(){
		Jump(10);
	}
	
	/// <summary>
	/// A new jump starts only after JumpAmount has been reset to 0. FixedUpdate does that once 350
	/// ms have passed.
	/// </summary>
	public void Jump(int amount){
		if(JumpAmount == 0){
			lastJump = DateTime.Now;
			JumpAmount = amount;
			jumpDuration = 350;
		}
	}
	

}
