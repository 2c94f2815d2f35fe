/*
 * Pins this object in place and, on any collision, sets the shared failure flag. The failure sound
 * plays only on the first hit and only when the Mute preference is nonzero.
 */
using UnityEngine;

[System.Serializable]
	[RequireComponent(typeof(Rigidbody))]
	public class FailureScript : MonoBehaviour {
	
	public AudioSource sound;
	private PlayerSuperscript superscript;
	
		public virtual void Start (){
		// With all position and rotation frozen and gravity off, the body stays put but still
		// reports collisions.
		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		rigidbody.useGravity = false;
		}
		
		public virtual void OnCollisionEnter (Collision collision){
		if(!PlayerSuperscript.setHasFailed && PlayerPrefs.GetInt("Mute") != 0)
		((PlayerSuperscript)GameObject.Find("PlayerCameraPrefab").GetComponent(typeof(PlayerSuperscript))).PlayFailed();
		PlayerSuperscript.setHasFailed = true;
		}
	}
