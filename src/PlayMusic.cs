using UnityEngine;

[System.Serializable]
public partial class PlayMusic : MonoBehaviour
{

    
        public virtual void Start ()
    {
	
	
	}
    
    
		public virtual void Update ()
    {
	
	
	}
}
