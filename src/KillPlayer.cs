/*
 * Tracks player health in a static field reset from PlayerHealth on Awake. Each trigger tagged
 * bullet removes one point, tints damageImage red for 0.2 seconds, plays the hit sound and then
 * updates the slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class KillPlayer : MonoBehaviour
{
public Image damageImage ;
public float flashSpeed = 5 ;
public Color flashColour = new Color (1, 0, 0, 0.6f) ;
public Color clearColor = new Color (1, 0, 0, 0) ;
	
public Slider HealthSlider ;
public Text deadText ;

private AudioSource bulletHitAudio;
public AudioClip BulletHit;

public int PlayerHealth = 10;

/// <summary>
/// The game manager scripts read this directly through the class, and each scene load's Awake
/// refills it.
/// </summary>
public static int currentHealth;

      public virtual void Awake ()
    {
		
		bulletHitAudio = (AudioSource)this.GetComponent (typeof(AudioSource));
		
		currentHealth = PlayerHealth;
	}

        public virtual IEnumerator OnTriggerEnter (Collider other)
    {
		if (other.tag == "bullet"){
			currentHealth--;
			damageImage.color = flashColour;
			yield return new WaitForSeconds(0.2f);
			damageImage.color = clearColor;	
			bulletHitAudio.clip = BulletHit;
			bulletHitAudio.Play();

			HealthSlider.value = currentHealth ;
			}
	}

}
