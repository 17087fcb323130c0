/*
 * Waits for the player's static health to reach zero, then starts a coroutine that takes one life
 * from the static Lives count two seconds later, with livesReduced set first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class GameManager3 : MonoBehaviour
{
		private ScoreManager scoreMan;
		private LivesManager livesMan;
		private KillPlayer killPlayer;
		private bool livesReduced;
	
		public GameObject Player;

		
        public virtual void Start ()
    {
			this.scoreMan = this.GetComponent<ScoreManager> ();
			this.livesMan = this.GetComponent<LivesManager> ();
			this.killPlayer = this.Player.GetComponent<KillPlayer> ();
			
	}
	
	
	public virtual void Update ()
	{
			// Once a scene: health only comes back through a reload, so one death costs one life.
			if (KillPlayer.currentHealth == 0 && !this.livesReduced) {
				this.livesReduced = true;
				this.StartCoroutine (this.ReduceLives ());
			}



		}
	
      /// <summary>
      /// Runs as a coroutine so the two-second delay does not hold up Update.
      /// </summary>
      public virtual IEnumerator ReduceLives ()
    {
			yield return new WaitForSeconds (2);
			LivesManager.Lives--;
		
		}

}
