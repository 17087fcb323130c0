/*
 * Rotates the object around Y while the left or right arrow key is held.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerTurn : MonoBehaviour
{
	public float turnSpeed ; 
	
	public PlayerTurn ()
		{
	
			this.turnSpeed = 500f;
		}
	
	public virtual void Start ()
    {
		
	}
	
		 public virtual void Update ()
    {
		if (Input.GetKey (KeyCode.LeftArrow)) { 
			// Halving deltaTime gives turnSpeed/2 degrees per second, which is 250 at the default
			// of 500.
			this.transform.Rotate (0, -(Time.deltaTime/2) * this.turnSpeed, 0);
		
		} 
		if (Input.GetKey (KeyCode.RightArrow)) {
			this.transform.Rotate (0, Time.deltaTime/2 * this.turnSpeed, 0);}

		}
		
}
