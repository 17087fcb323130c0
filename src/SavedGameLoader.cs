/*
 * On Start, reads the build index saved under PlayerExp, which is 0 if it was never set, and loads
 * that scene when LoadGame is called.
 */
using UnityEngine;

[System.Serializable]
public partial class SavedGameLoader : MonoBehaviour
{ 
	private int SavedLevel;

	public virtual void Start ()
	{
		SavedLevel = PlayerPrefs.GetInt ("PlayerExp");
	}

      public virtual void LoadGame ()
    {
		Application.LoadLevel (SavedLevel);
	}
	
}
