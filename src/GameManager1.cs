/*
 * Controls a level without the ad or level label. Awake hides the next-level button, and two
 * seconds after Start the death text is hidden. The button appears once the static score equals
 * 90. While lives remain, zero health spends one life and reloads the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class GameManager1 : MonoBehaviour
{
	private ScoreManager scoreMan;
	private LivesManager livesMan;
	private KillPlayer killPlayer;
	
	public GameObject Player;
	public Text deadText;
	public Button NextLevelButton;

      public virtual void Awake()
	{
			this.NextLevelButton.gameObject.SetActive (false);
	}

    public virtual IEnumerator Start ()
    {

			this.scoreMan = this.GetComponent<ScoreManager> ();
			this.livesMan = this.GetComponent<LivesManager> ();
			this.killPlayer = this.Player.GetComponent<KillPlayer> ();

			yield return new WaitForSeconds (2);
			this.deadText.gameObject.SetActive (false);

	}
	
	public virtual void Update ()
	{
			if (ScoreManager.score == 90) {
				this.NextLevelButton.gameObject.SetActive (true);}

				
		
			// The <= 0 test also catches health that has dropped below zero. With no lives left
			// this branch does nothing.
			if (KillPlayer.currentHealth <= 0 && LivesManager.Lives >0) {
				LivesManager.Lives--;
				this.PlayerDie ();
			} 
		
		}


      public virtual void PlayerDie ()
	    {
		    this.deadText.gameObject.SetActive (true);
			this.deadText.text = "Oops..You're Dead";
			Application.LoadLevel (Application.loadedLevel);
	}
	
	
}
