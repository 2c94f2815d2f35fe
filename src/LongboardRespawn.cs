/*
 * While the shared restart flag is set, replaces the longboard each frame. It destroys the current
 * one and instantiates the prefab at this object's position and rotation.
 */
using UnityEngine;

[System.Serializable]
	public class LongboardRespawn : MonoBehaviour {
	
	public GameObject longboard;
	public GameObject longboardPrefab;
	
	private PlayerSuperscript superscript;
	private Vector3 longboardPos;
	private Quaternion longboardRot;
	
		public virtual void Start (){
		longboardPos = longboard.transform.position;
		longboardRot = longboard.transform.rotation;
		}
		
		public virtual void Update (){
		if ( PlayerSuperscript.hasRestarted ) {
		Destroy(longboard.gameObject);
		// The reference is replaced by the new instance, so a later restart frame destroys that
		// instance in turn.
		longboard = (GameObject)Instantiate(longboardPrefab, transform.position, transform.rotation);
		}
		}
	}
