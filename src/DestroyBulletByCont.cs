/*
 * Removes its own object when a trigger collider tagged Enemy enters it.
 */
using UnityEngine;

[System.Serializable]
public partial class DestroyBulletByCont : MonoBehaviour
{
      public virtual void OnTriggerEnter (Collider other)
        {
		if (other.tag == "Enemy"){
		
			Destroy (this.gameObject);
			}
	}
}
