/*
 * Exit asks the application to quit, which editor play mode ignores.
 */
using UnityEngine;

[System.Serializable]
public partial class QuitOnExit : MonoBehaviour
{
      public virtual void Exit ()
        {
	
	Application.Quit();
}

}
