/*
 * Spawns a rocket at barrelEnd and pushes it along the barrel's forward axis, first two seconds
 * after Start and then every FireRate seconds.
 */
using UnityEngine;

[System.Serializable]
public partial class EnemyFire : MonoBehaviour
{
	public Rigidbody rocketPrefab;
	public Transform barrelEnd;
	/// <summary>
	/// Read only once, when Start calls InvokeRepeating, so later changes don't alter the running
	/// repeat.
	/// </summary>
	public float FireRate;

	public EnemyFire()
	{
			
			FireRate = 5;
		
	}
	
	
      public virtual void Fire ()
    {
		
		Rigidbody rocketInstance;
		
		rocketInstance = (Rigidbody)Instantiate (this.rocketPrefab, barrelEnd.position, barrelEnd.rotation);
		rocketInstance.AddForce(this.barrelEnd.forward * 5000);
	}

	
				public virtual void Start ()
    {
		this.InvokeRepeating ("Fire", 2, FireRate);
	}
}
