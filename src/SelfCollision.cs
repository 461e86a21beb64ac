/*
 * Makes every pair of 2D colliders on this object and its children ignore each other.
 */
using UnityEngine;
 
public class SelfCollision : MonoBehaviour {
	void Start () 
	{
		Collider2D[] cols = GetComponentsInChildren<Collider2D>();
 
		foreach(Collider2D col in cols)
		{
			foreach(Collider2D col_ in cols)
			{
				Physics2D.IgnoreCollision(col, col_);
			}
		}
	}
	
}
