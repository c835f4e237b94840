/*
 * Bobs this object's local height while the watched player transform moves on the horizontal
 * plane. The height follows a sine of a timer that advances each physics step and resets whenever
 * the player stands still.
 */
using UnityEngine;

public class HeadBob : MonoBehaviour {
	
	public Transform PlayerTransform;
	
	private float timer = 0.0f;
	private float bobbingSpeed = 0.2f;
	private float bobbingAmount = 0.5f;
	private float midpoint = 2.0f;
	
	private Vector3 lastPosition;
	
	// Use this for initialization
	void Start () {
		lastPosition = new Vector3(PlayerTransform.position.x, 0, PlayerTransform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void FixedUpdate(){
		
		Vector3 flatPosition = new Vector3(PlayerTransform.position.x, 0, PlayerTransform.position.z);
		float distance = Vector3.Distance(flatPosition, lastPosition);
		
		float waveslice = 0.0f;
		
		Vector3 localPosition = transform.localPosition;
		
		// Vertical motion is ignored because only x and z are compared. The timer restarts at 0
		// when stationary, so the next step begins at sin(0), the midpoint.
		if(distance == 0){
			timer = 0f;
		}else{
			waveslice = Mathf.Sin(timer);
			
			timer = timer + bobbingSpeed;
			if(timer > Mathf.PI * 2){
				timer = timer - (Mathf.PI * 2);
			}
		}
		
		if(waveslice != 0)
		{
			float translateChange = waveslice * bobbingAmount;
			// The fixed 0.5 halves the amplitude: 0.5 × 0.5 gives ±0.25, so y swings between 1.75
			// and 2.25.
			float totalAxes = 0.5f;
			
			totalAxes = Mathf.Clamp(totalAxes, 0.0f, 1.0f);
			translateChange = totalAxes * translateChange;
			localPosition.y = midpoint + translateChange;
		}else{
			localPosition.y = midpoint;
		}
		
		transform.localPosition = localPosition;
		lastPosition = flatPosition;
	}
}
