using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public partial class GameManager2 : MonoBehaviour
{
		private ScoreManager scoreMan;
		private LivesManager livesMan;
		private KillPlayer killPlayer;
	
		public GameObject Player;
		public Text deadText;

		
        public virtual void Start ()
    {
			this.scoreMan = this.GetComponent<ScoreManager> ();
			this.livesMan = this.GetComponent<LivesManager> ();
			this.killPlayer = this.Player.GetComponent<KillPlayer> ();
			this.deadText.gameObject.SetActive (false);

	}
	
	
	public virtual void Update ()
	{
			// Polled every frame: once health and the static Lives count are out, game over shows
			// and the previous build index loads.
			if (LivesManager.Lives == 0 && KillPlayer.currentHealth <= 0) {
				this.LoadPrevLevel ();

			}

		}
		
		
      public virtual void LoadPrevLevel ()
    {
			this.deadText.gameObject.SetActive (true);
			this.deadText.text = "Game Over";
			Application.LoadLevel (Application.loadedLevel - 1);
		}
}
