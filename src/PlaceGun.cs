/*
 * On Start, parents Rgun to the right-hand bone of the child Animator's humanoid rig, so the gun
 * moves with the hand's animation.
 */
using UnityEngine;

[System.Serializable]
public partial class PlaceGun : MonoBehaviour
{
	private Transform Rhand;
	private Animator anim;
	public GameObject Rgun;

		public virtual void Start ()
    {
		this.anim =(Animator)this.GetComponentInChildren (typeof(Animator));
		
		this.Rhand = this.anim.GetBoneTransform (HumanBodyBones.RightHand);
		this.Rgun.transform.parent = this.Rhand.transform;
	}
	
		public virtual void Update ()
    {
	}
}
