/*
 * Clicking this object's collider saves a screenshot named Screenshot.png.
 */
using UnityEngine;

[System.Serializable]
public partial class Screenshot : MonoBehaviour
{

      public virtual void OnMouseDown ()
    {
		Application.CaptureScreenshot ("Screenshot.png");
	}


	
}
