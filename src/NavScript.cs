/*
 * Sends target's current position to the NavMeshAgent every frame so the agent keeps following a
 * moving target.
 */
using UnityEngine;

[System.Serializable]
public partial class NavScript : MonoBehaviour
{
	 public Transform target ; 
       public NavMeshAgent agent ; 
       
    public virtual void Start ()
    {
		this.agent = (NavMeshAgent)this.GetComponent (typeof(NavMeshAgent));
    }
   
       public virtual void Update ()
    {
		this.agent.SetDestination (this.target.position);
	}
	
}
