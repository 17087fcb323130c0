/*
 * Shows the static Lives count, which survives scene reloads, in Livestext every frame.
 */
using UnityEngine;
using UnityEngine.UI;


	[System.Serializable]
	public partial class LivesManager : MonoBehaviour {

	public static int Lives = 2;

	public Text Livestext;

	
		public virtual void Update ()
    {
		
		Livestext.text = "Lives: " + Lives;


	}





}
