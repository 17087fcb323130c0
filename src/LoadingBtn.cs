using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public partial class LoadingBtn : MonoBehaviour
{
	public Button loading;
	
	/// <summary>
	/// Hides the loading button when this object awakes.
	/// </summary>
	public virtual void Awake(){
		
		loading.gameObject.SetActive(false);
		
	}

}
