/*
 * Resets the static score to zero when its scene starts and shows the score in scoretext every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public partial class ScoreManager : MonoBehaviour
{

	public static int score ;
	public Text scoretext;

		public virtual void Start ()
    {
	
		score = 0;
	}

	

		public virtual void Update ()
    {
		scoretext.text = "Score: " + score;
	}

}
