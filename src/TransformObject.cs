/*
 * Moves the object along its local forward axis with the Up and Down arrows at moveSpeed units per
 * second, and turns it around its up axis with Left and Right at turnSpeed degrees per second.
 */
using UnityEngine;

	[System.Serializable]
	public partial class TransformObject : MonoBehaviour
	{
		public float moveSpeed ;
		public float turnSpeed ;

		public TransformObject ()
		{
			this.moveSpeed = 10f;
			this.turnSpeed = 50f;
		}
		
		public virtual void Start ()
    {
		
	}
	
		
	
	public virtual void Update ()
    {
		if (Input.GetKey (KeyCode.UpArrow)) {
			this.transform.Translate(Vector3.forward * this.moveSpeed * Time.deltaTime);

		} 
		if (Input.GetKey (KeyCode.DownArrow)) {
				// Holding both Up and Down cancels the movement out.
				this.transform.Translate (-Vector3.forward * this.moveSpeed * Time.deltaTime);}
				
			
		 if (Input.GetKey (KeyCode.LeftArrow)) {
				this.transform.Rotate (Vector3.up, -this.turnSpeed * Time.deltaTime) ;}
			
		
		 if (Input.GetKey (KeyCode.RightArrow)) {
				this.transform.Rotate (Vector3.up, this.turnSpeed * Time.deltaTime) ;}
			
	
	}
	

}
