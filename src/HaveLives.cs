/*
 * When a trigger tagged Medic enters, it destroys the pickup, adds one to the static Lives count
 * and plays livesSound.
 */
using UnityEngine;

[System.Serializable]
public partial class HaveLives : MonoBehaviour
{
	private LivesManager livesManager;
	private AudioSource livesAudio;
	public AudioClip livesSound;
	
	public virtual void Awake ()
    {
		
		this.livesManager = (LivesManager)this.GetComponent (typeof(LivesManager));
		this.livesAudio = (AudioSource)this.GetComponent (typeof(AudioSource));
	}
	
		
	
	 public virtual void OnTriggerEnter (Collider other)
		{
		if (other.tag == "Medic"){
			
		Destroy(other.gameObject) ;
		LivesManager.Lives++;
		// Needs an AudioSource on this object, which Awake looks up.
		livesAudio.clip = livesSound;
		livesAudio.Play();

		} 
	}
}
