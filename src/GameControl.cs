/*
 * Runs a level's win and death flow by polling static counters each frame. When ScoreManager.score
 * reaches 100 it shows the next-level button. When KillPlayer.currentHealth hits zero and lives
 * remain, it spends a life and reloads the scene. With no lives left, it loads the previous build
 * index. Start hides the button and collects sibling components, then after two seconds hides the
 * death text, labels the level and shows an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class GameControl : MonoBehaviour
{
    public static GameControl control;
	private ScoreManager scoreMan;
	private LivesManager livesMan;
	private KillPlayer killPlayer;
	private AudioSource DeathAudio;
	public AudioClip deathClip;
	
	public GameObject Player;
	public Text deadText;
	public Button NextLevelButton;
	public Text LevelText;

    public virtual IEnumerator Start ()
    {
			this.NextLevelButton.gameObject.SetActive (false);
			this.scoreMan = this.GetComponent<ScoreManager> ();
			this.livesMan = this.GetComponent<LivesManager> ();
			this.killPlayer = this.Player.GetComponent<KillPlayer> ();
			this.DeathAudio = this.GetComponent<AudioSource> ();

			yield return new WaitForSeconds (2);
			this.deadText.gameObject.SetActive (false);
			this.LevelText.text = "Level:" + Application.loadedLevel;
	
			AdBuddizBinding.ShowAd ();
	}
	
	public virtual void Update ()
	{
			// This is an exact match, and in this code only enemy kills add to score, at 10 points
			// each, so ten kills reach 100.
			if (ScoreManager.score == 100) {
				this.NextLevelButton.gameObject.SetActive (true);}
		
			if (KillPlayer.currentHealth == 0 && LivesManager.Lives > 0) {
				LivesManager.Lives--;
				this.PlayerDie ();
			} 
			if (KillPlayer.currentHealth == 0 && LivesManager.Lives == 0) {
				this.LoadPrevLevel ();}
		
		}


      public virtual void PlayerDie ()
    {

		    this.deadText.gameObject.SetActive (true);
			this.deadText.text = "Oops..You're Dead";
			this.DeathAudio.clip = this.deathClip;
			this.DeathAudio.Play ();
			// Reloading runs KillPlayer.Awake again, refilling currentHealth from PlayerHealth,
			// while the static Lives count keeps its decrement.
			Application.LoadLevel (Application.loadedLevel);
	}
	
	
      public virtual void LoadPrevLevel ()
    {
		
			
			Application.LoadLevel(Application.loadedLevel - 1);
			
			if (Application.loadedLevel == 0){
				Application.LoadLevel(Application.loadedLevel);
				}
		
		}

}
