/*
 * Loads the next scene by build index when LoadScene is called.
 */
using UnityEngine;

[System.Serializable]
public partial class NextLevelLoader : MonoBehaviour
{
	public int level ;
      public virtual void LoadScene ()
	{
			Application.LoadLevel (Application.loadedLevel + 1);

	if (Application.loadedLevel == 10) {
		Application.LoadLevel(0);
	}

 	}

}
