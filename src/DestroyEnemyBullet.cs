/*
 * Removes its own object when a trigger collider tagged Player enters it.
 */
using UnityEngine;

[System.Serializable]
public partial class DestroyEnemyBullet : MonoBehaviour
{
     public virtual void OnTriggerEnter (Collider other)
    {
		if (other.tag == "Player"){
		
			Destroy (this.gameObject);
			}
	}
}
