/*
 * Stores the current build index under PlayerExp in PlayerPrefs, rewriting it every frame for
 * SavedGameLoader to read.
 */
using UnityEngine;

[System.Serializable]
public partial class SaveLoad : MonoBehaviour
{
	public static int experience;

		public virtual void Start ()
    {
		experience = Application.loadedLevel;
	}

		public virtual void Update ()
    {
		 PlayerPrefs.SetInt ("PlayerExp", experience);
	}
 
}
