/*
 * Holds X and Y rotation and Z position at their values from Start by rewriting them every frame,
 * so only the other axes keep changes made by physics or other scripts.
 */
using UnityEngine;

[System.Serializable]
	public class KeepRotPos : MonoBehaviour {
		
		private float rotX;
		private float rotY;
		private float posZ;
		
		public virtual void Start (){
		rotX = transform.eulerAngles.x;
		rotY = transform.eulerAngles.y;
		posZ = transform.position.z;
		}
		
		public virtual void Update (){
				
		var euler = transform.eulerAngles;
		euler.x = rotX;
		transform.eulerAngles = euler;
			
			
		var euler2 = transform.eulerAngles;
		euler2.y = rotY;
		transform.eulerAngles = euler2;
		
		var pos = transform.position;
		pos.z = posZ;
		transform.position = pos;
		}
	}
