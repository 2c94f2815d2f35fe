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
		
		/// <summary>
		/// Each frame restores the starting x and y rotation and z position, leaving only x/y
		/// movement and z rotation.
		/// </summary>
		public virtual void Update (){
				
		var rotationX = rotX;
		var euler = transform.eulerAngles;
		euler.x = rotationX;
		transform.eulerAngles = euler;
			
			
		var rotationY = rotY;
		var euler2 = transform.eulerAngles;
		euler2.y = rotationY;
		transform.eulerAngles = euler2;
		
		var posionZ = posZ;
		var pos3 = transform.position;
		pos3.z = posionZ;
		transform.position = pos3;
		}
	}
