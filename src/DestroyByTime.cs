/*
 * Schedules this object's destruction lifetime seconds after it starts.
 */
using UnityEngine;

[System.Serializable]
public partial class DestroyByTime : MonoBehaviour
{

		
		public float lifetime ; 

		
        public virtual void Start ()
    {
		Destroy(this.gameObject, lifetime);
	}

}
