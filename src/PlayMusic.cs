/*
 * Starts the AudioSource on this object once, when the object starts.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayMusic : MonoBehaviour
{
	private AudioSource music;
    
        public virtual void Start ()
    {
		this.music = (AudioSource)this.GetComponent (typeof(AudioSource));
		this.music.Play ();
	}
    
    
		public virtual void Update ()
    {
	
	
	}
}
