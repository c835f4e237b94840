/*
 * Touch button that moves the player's CharacterController in one set direction for every frame a
 * touch rests on its GUITexture. It stops while an interface window is open or the player is dead.
 */
using UnityEngine;

public class MoveButton : MonoBehaviour {

	public MoveDirection Direction;

	private CharacterController controller;
	private Transform playerTransform;
	private PlayerController playerController;
	private UIManager uiManager;

	// Use this for initialization
	void Start () {
		playerTransform = GameObject.Find("Player").transform;
		playerController = GameObject.Find("Player").GetComponent<PlayerController>();
		controller = GameObject.Find("Player").GetComponent<CharacterController>();
		uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(playerController.Dead){ return; }
		if(Input.touchCount > 0) { 
			foreach(Touch touch in Input.touches){
				if (guiTexture.HitTest(touch.position)){
					if(uiManager.WindowOpen()){ return; }
					// The move is scaled by PlayerController.Speed and the frame time, so it does
					// not depend on frame rate. The return lets at most one touch move the player
					// per frame.
					controller.Move(getDirection() * playerController.Speed * Time.deltaTime);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Directions come from the player's own axes, so they turn with the player. Forward is also
	/// the fallback for any other value.
	/// </summary>
	Vector3 getDirection(){
		switch(Direction){
		case MoveDirection.Backwards:
			return -playerTransform.forward;
		case MoveDirection.Left:
			return -playerTransform.right;
		case MoveDirection.Right:
			return playerTransform.right;
		case MoveDirection.Forward:
		default:
			return playerTransform.forward;
		}
	}
}
