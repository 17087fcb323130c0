/*
 * Each Fire1 press starts a coroutine that spawns a rocket at barrelEnd and pushes it forward with
 * a force of 500. The coroutine then shows the flash renderer for 0.1 seconds and plays shotAudio.
 * Start hides the flash first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Shot2 : MonoBehaviour
{
	public Rigidbody rocketPrefab;
	public Transform barrelEnd;
	private AudioSource shotSound;
	public AudioClip shotAudio;
	public Renderer flash;

	public virtual void Awake ()
    {
		this.shotSound = (AudioSource)this.GetComponent (typeof(AudioSource));
		
	}
	
		
		public virtual void Start ()
    {
		flash.GetComponent<Renderer>().enabled = false ; 
	}
	
		
		public virtual void Update ()
    {
		if (Input.GetButtonDown ("Fire1")) {
		
			// Each press runs its own coroutine, and all of them share one flash and one
			// AudioSource, so rapid presses overlap.
			this.StartCoroutine (this.Shot ());
		}

		}

      public virtual IEnumerator Shot ()
    {
		Rigidbody rocketInstance; 
		
		rocketInstance = (Rigidbody)Instantiate (this.rocketPrefab, barrelEnd.position, barrelEnd.rotation);
		rocketInstance.AddForce (this.barrelEnd.forward * 500);
		
		flash.GetComponent<Renderer> ().enabled = true;  
		yield return new WaitForSeconds (0.1f);
			flash.GetComponent<Renderer> ().enabled = false;  
		shotSound.clip = shotAudio;
		shotSound.Play ();
	}

}
