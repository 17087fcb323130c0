/*
 * Gives an enemy three hits. Each trigger tagged PlayerBullet removes one hit and destroys the
 * bullet. When the count reaches exactly zero, the enemy plays its Die trigger, loses its capsule
 * collider and EnemyFire component, is destroyed four seconds later and adds 10 to the static
 * score.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerBulletKill : MonoBehaviour
{
	private Animator anim;
	private AudioSource deathSound;
	private int EnemyHealth = 3;
	private bool enemyDead;


	private CapsuleCollider capsuleCollider;
	private EnemyFire enemyFire;

	public virtual void Awake ()
    {
		
		this.anim = (Animator)this.GetComponent (typeof(Animator));
	
		this.deathSound = (AudioSource)this.GetComponent (typeof(AudioSource));

		
		this.capsuleCollider = (CapsuleCollider)this.GetComponent (typeof(CapsuleCollider));
		this.enemyFire = (EnemyFire)this.GetComponent (typeof(EnemyFire));

	}


        public virtual void OnTriggerEnter (Collider other)
    {
		if (other.tag == "PlayerBullet"){
			EnemyHealth--;
			Destroy (other.gameObject);
		}
		 this.CheckDeath ();
	}
		
         public virtual void CheckDeath ()
    {
		// For example, three bullet hits take EnemyHealth from 3 to 2 to 1 to 0, so the third hit
		// causes the death.
		if (EnemyHealth == 0) {

				this.enemyDead = true;
				this.Die ();
				this.SetScore();
			}
		}

      public virtual void Die ()
    {
		this.anim.SetTrigger ("Die");
		Destroy (this.gameObject, 4);
		this.capsuleCollider.enabled = false;
		this.enemyFire.enabled = false;
	}
	
    public virtual void SetScore ()
    {
		ScoreManager.score += 10;
	}


}
