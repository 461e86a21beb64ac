using UnityEngine;
 
/// <summary>
/// Turns the object about Z by speed degrees each frame, so the rate follows frame rate.
/// </summary>
public class RotateObject : MonoBehaviour {
	[SerializeField] float speed = 5;
 
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, speed));  
    }
}
