/*
 * Turns touch drags on the right two-thirds of the screen into smoothed yaw or pitch of this
 * transform, one axis per component. Sensitivity is scaled once in Start from the stored
 * "Sensitivity" preference. Input is ignored while an interface window is open or the player is
 * dead. Update2 is an alternative handler driven by Input.GetAxis that applies only when touches
 * fall in allowed screen regions.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class TouchLook : MonoBehaviour {

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    public float smoothing = 1.6f;
    float rotationY = 0F;
    float rotationX = 0F;
    
    UIManager uiManager;
    PlayerController playerController;

	// Use this for initialization
	void Start () {
		if (rigidbody)
            rigidbody.freezeRotation = true;
        
        // A missing key reads as 0, and any value not listed keeps the multiplier at 1. High
        // doubles 15 to 30.
        OptionsMeasure measure = (OptionsMeasure)PlayerPrefs.GetInt("Sensitivity");
        float multiplier = 1f;
        switch(measure){
        case OptionsMeasure.VLow:
            multiplier = 0.25f;
            break;
        case OptionsMeasure.Low:
            multiplier = 0.5f;
            break;
        case OptionsMeasure.Ultra:
            multiplier = 3f;
            break;
        case OptionsMeasure.High:
            multiplier = 2f;
            break;
        }
        
        sensitivityX *= multiplier;
        sensitivityY *= multiplier;
        
        uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
        playerController = GameObject.Find("Player").GetComponent<PlayerController>();
	}
	
    void Update()
    {
        if(Input.touchCount > 0 && !uiManager.WindowOpen() && !playerController.Dead){ 
            
            for (var i=0; i<Input.touches.Length; i++) {
                Touch touch = Input.touches[i];
                if (touch.phase != TouchPhase.Moved){ continue; }
                
                // Integer division sets the edge: a width of 1280 gives 1280 / 6 = 213, times 2 =
                // 426, so touches at x of 426 or more count.
                if(touch.position.x >= Screen.width / 6 * 2){
                
                    // Drags with less than one pixel of motion along this component's axis
                    // (horizontal for yaw, vertical for pitch) are skipped.
                    float along = (axes == RotationAxes.MouseX) ? touch.deltaPosition.x : touch.deltaPosition.y;
                    if(along > -1 && along < 1){ continue; }
                    
                    // The delta is scaled by 0.1 and then clamped to ±1, so one frame turns by at
                    // most the sensitivity. A 30-pixel drag gives 3, clamped to 1, which is 15
                    // degrees by default.
                    float mouseX = touch.deltaPosition.x * 0.1f;
                    float mouseY = touch.deltaPosition.y * 0.1f;
                    
                    if (axes == RotationAxes.MouseX){
                        mouseX = Mathf.Clamp(mouseX, -1, 1);
                        rotationX += mouseX * sensitivityX;
                        // The transform moves only toward a target within 90 degrees of its
                        // current rotation. After the first applied touch the method returns, so
                        // at most one touch acts per frame.
                        if(Quaternion.Angle(Quaternion.Euler(0, rotationX, 0), transform.localRotation) < 90.0f){
                            // The lerp factor is deltaTime × 10 / smoothing. At 60 fps with
                            // smoothing 1.6 that is about 0.104 of the remaining angle per frame.
                            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0, rotationX, 0), Time.deltaTime * 10 / smoothing);
                            return;
                        }
                    }else{
                        mouseY = Mathf.Clamp(mouseY, -1, 1);
                        // Pitch is inverted and then clamped to minimumY..maximumY, which defaults
                        // to ±60.
                        rotationY += mouseY * sensitivityY * -1;
                        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
                        if(Quaternion.Angle(Quaternion.Euler(rotationY, 0, 0), transform.localRotation) < 90.0f){
                            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(rotationY, 0, 0), Time.deltaTime * 10 / smoothing);
                            return;
                        }
                    }
                }
            }
        }
    }
    
	void Update2()
    {
        if(Input.touchCount > 0){ 
            for (var i=0; i<Input.touches.Length; i++) {
                Touch touch = Input.touches[i];
                // Any touch that is not moving stops the whole method. A touch on the left third
                // is accepted only when a second touch is not in the right quarter of the screen.
                if(touch.phase != TouchPhase.Moved){ return; }
                if(touch.position.x < Screen.width / 6 * 2){
                    if(Input.touchCount > 1){
                        //Check for 2nd touch
                        var touchindex = (i == 0) ? 1 : 0;
                        Touch touch2 = Input.touches[touchindex];
                        if(touch2.position.x > (Screen.width / 4) * 3){ return; }// The second touch must be in the second half of the right side
                    }else{
                        return; // If we only have one touch and it it on the left side of the screen, then abort
                    }
                }
            }
        }else{ return; } // Abort if there arn't any touches!
        
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
            
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

            transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (0, rotationX, 0), Time.deltaTime * 10 / smoothing);
        }
        else if (axes == RotationAxes.MouseX)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            if(Quaternion.Angle(Quaternion.Euler(0, rotationX, 0), transform.localRotation) < 90.0f){
                transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (0, rotationX, 0), Time.deltaTime * 10 / smoothing);
            }
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
            transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (-rotationY, 0, 0), Time.deltaTime * 10 / smoothing);
        }

    }
    
    /// <summary>
    /// X is divided by 4 and Y by 2. ResetSensitivity multiplies by the same factors, so one call
    /// of each restores the values.
    /// </summary>
    void LowerSensitivity(){
        sensitivityX /= 4;
        sensitivityY /= 2;
    }
    
    void ResetSensitivity(){
        sensitivityX *= 4;
        sensitivityY *= 2;
    }
}
