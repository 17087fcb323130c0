/*
 * When Mystart is called, spawns one rocket at barrelEnd and pushes it forward with a force of
 * 500. It then shows the flash renderer for 0.1 seconds and plays shotAudio. Awake hides the flash
 * first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Shot : MonoBehaviour
{
	public Rigidbody rocketPrefab;
	public Transform barrelEnd;
	private AudioSource shotSound;
	public AudioClip shotAudio;
	public Renderer flash;

    public virtual void Awake ()
    {
		this.shotSound = (AudioSource)this.GetComponent (typeof(AudioSource));
		flash.GetComponent<Renderer>().enabled = false ; 
		
	}
	
	
        public virtual void Mystart ()
    {
		
		
		this.StartCoroutine (this.ShotEnemy ());

	}


      public virtual IEnumerator ShotEnemy ()
		{
		
		Rigidbody rocketInstance; 
		
		rocketInstance = (Rigidbody)Instantiate (this.rocketPrefab, barrelEnd.position, barrelEnd.rotation);
		rocketInstance.AddForce(this.barrelEnd.forward * (500));

		flash.GetComponent<Renderer>().enabled = true ; 
		// The sound starts only after the flash ends, 0.1 seconds after launch.
		yield return new WaitForSeconds(0.1f);
		flash.GetComponent<Renderer>().enabled = false ; 
		
		shotSound.clip = shotAudio;
		shotSound.Play ();

	}
}
