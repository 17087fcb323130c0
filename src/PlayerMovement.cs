/*
 * Drives a CharacterController. While grounded, the Vertical axis sets velocity along the object's
 * facing, scaled by speed, and Jump sets upward speed.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerMovement : MonoBehaviour
{
	public float speed;
	public float jumpSpeed;
	public float gravity;
	private Vector3 moveDirection;
	
	public PlayerMovement()
	{
			this.speed = 6;
			this.jumpSpeed = 8;
			this.gravity = 20;
			this.moveDirection = Vector3.zero;
	}
	
       public virtual void Update ()
	{
		
		var controller = (CharacterController)GetComponent (typeof(CharacterController));
		if (controller.isGrounded) {
			this.moveDirection = new Vector3 (0, 0, Input.GetAxis ("Vertical"));
			this.moveDirection = this.transform.TransformDirection (this.moveDirection);
			this.moveDirection *= this.speed;
			if (Input.GetButton ("Jump")) {
				this.moveDirection.y = this.jumpSpeed;
			}
		}
		
		// Gravity builds every frame, even on the ground; for example, with gravity 20 and
		// 0.02-second frames, y drops by 0.4 per frame.
		this.moveDirection.y -= this.gravity * Time.deltaTime;
		controller.Move (this.moveDirection * Time.deltaTime);
		
		
	}
}
