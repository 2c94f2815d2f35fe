using UnityEngine;

[System.Serializable]
	public class CameraFollow : MonoBehaviour {

	public GameObject followObject;
	    
        /// <summary>
        /// Only x and y follow the target each frame; the camera keeps its own z, so its distance
        /// from the scene stays fixed.
        /// </summary>
        public virtual void  Update (){
		var newPostionX = followObject.transform.position.x; 
			    
		var newTransform = transform.position;
		newTransform.x = newPostionX;
		transform.position = newTransform;			    
					    
		var newPostionY = followObject.transform.position.y; 
			    
		var newTransform2 = transform.position;
		newTransform2.y =  newPostionY;
		transform.position = newTransform2;			    
		}
	}
