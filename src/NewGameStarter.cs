/*
 * Loads the scene at build index 1 when NewGame is called.
 */
using UnityEngine;

[System.Serializable]
public partial class NewGameStarter : MonoBehaviour
{
      public virtual void NewGame ()
    {
		Application.LoadLevel(1);
	}

}
