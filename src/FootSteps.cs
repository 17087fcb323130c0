/*
 * Plays the footstep clip with slightly randomised volume and pitch while the character controller
 * is grounded and moving.
 */
using UnityEngine;

[System.Serializable]
public partial class FootSteps : MonoBehaviour
{
	private CharacterController cc;
	private AudioSource fsAudio;
	public AudioClip fsClip;

	
	public virtual void Start ()
    {
		this.cc =(CharacterController) this.GetComponent (typeof(CharacterController));
		this.fsAudio = (AudioSource)this.GetComponent (typeof(AudioSource));
	}
	
		
	
	public virtual void Update ()
	{	
			// The isPlaying test starts a new step only after the previous one finishes, so the
			// clip is not restarted every frame.
			if (this.cc.isGrounded && this.cc.velocity.sqrMagnitude > 0 && this.fsAudio != null && !this.fsAudio.isPlaying) {
				this.fsAudio.clip = this.fsClip;
				this.fsAudio.volume = Random.Range (0.8f, 1);
				this.fsAudio.pitch = Random.Range (0.8f, 1.1f);
				this.fsAudio.Play ();
		}	
	}
	
}
