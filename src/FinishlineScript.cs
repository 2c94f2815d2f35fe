/*
 * Each frame, sets the shared finished flag once the followed player's x position is greater than
 * this object's x.
 */
using UnityEngine;

[System.Serializable]
	public class FinishlineScript : MonoBehaviour {
		
	private Transform playerTransform;
	private PlayerSuperscript superscript;
		public virtual void Start (){
		}
		
		public virtual void Update (){
		playerTransform = PlayerSuperscript.followObject;
		if(playerTransform.position.x > transform.position.x)
		PlayerSuperscript.setHasFinished = true;
		}
	}
