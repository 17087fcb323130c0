/*
 * Turns this object every frame so its forward axis points at target.
 */
using UnityEngine;

[System.Serializable]
public partial class LookAtObject : MonoBehaviour
{
	public Transform target;
	

	
		public virtual void Start ()
    {
	
	
	}
	
		
	
	public virtual void Update ()
    {
	
		this.transform.LookAt (this.target);
	}
}
