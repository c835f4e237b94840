using UnityEngine;

/// <summary>
/// "KEEP ON TOP OF TERRAIN" script ver. 1.8
/// </summary>
public class KeepOnTopOfTerrain : MonoBehaviour
{
	/// <summary>
	/// The radius.
	/// </summary>
    public float radius = 0;
	
	/// <summary>
	/// The continuous.
	/// </summary>
    public bool Continuous = false;
	
	/// <summary>
	/// The mask.
	/// </summary>
    public LayerMask mask = (1 << 3);
	
	/// <summary>
	/// The align with normal.
	/// </summary>
    public bool AlignWithNormal = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
    {
        if (Continuous)
        {
            // Re-snaps after 0.05 seconds, then once every second.
            InvokeRepeating("Check", 0.05f, 1);
        }
        else
            Check();
    }

    public void Check()
    {

        RaycastHit hit;
        // The ray starts 200 units above the object, so ground higher than that is missed.
        Ray ray = new Ray(transform.position + Vector3.up * 200, Vector3.down);

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
        {

            if (hit.collider != null)
            {
                // Radius lifts the object's pivot above the hit point.
                transform.position = new Vector3(transform.position.x, hit.point.y + radius, transform.position.z);

                if (AlignWithNormal)
                    transform.localRotation = (Quaternion.FromToRotation(transform.up, hit.normal) * transform.rotation);
            }
        }

    }

    void Update()
    {

    }
}
