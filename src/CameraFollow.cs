/*
 * Each frame, copies the followed object's x and y onto this object's position and keeps its own
 * z, so it tracks the target in the plane.
 */
using UnityEngine;

[System.Serializable]
	public class CameraFollow : MonoBehaviour {

	public GameObject followObject;
	    
        public virtual void  Update (){
		var newPosition = transform.position;
		newPosition.x = followObject.transform.position.x;
		transform.position = newPosition;			    
					    
		var newPosition2 = transform.position;
		newPosition2.y = followObject.transform.position.y;
		transform.position = newPosition2;			    
		}
	}
