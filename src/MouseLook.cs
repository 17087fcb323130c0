/*
 * Each frame, yaws the object around its local Y axis by the horizontal mouse axis times
 * horizontalSpeed.
 */
using UnityEngine;

[System.Serializable]
public partial class MouseLook : MonoBehaviour
{
    public MouseLook()
    {
		// These are defaults; values serialized in the scene replace them after construction.
		this.horizontalSpeed = 2;
		this.verticalSpeed = 2;
	}

	public float horizontalSpeed ;
	public float verticalSpeed ;

   public virtual void Update ()
    {
	    var yaw = this.horizontalSpeed * Input.GetAxis ("Mouse X");
			var pitch = this.verticalSpeed * Input.GetAxis ("Mouse Y");
		
			this.transform.Rotate (0, yaw, 0);

		
	}
}
