/*
 * Counts each coin when the scene starts and credits it once on collision. It then moves the coin
 * far below the level and returns it to its start point whenever the shared restart flag is set.
 */
using UnityEngine;

[System.Serializable]
	[RequireComponent(typeof(Rigidbody))]
	public class CoinScript : MonoBehaviour {
	
	public AudioSource sound;
	private PlayerSuperscript superscript;
	private Vector3 firstPos;
	private bool taken = false;
	
		public virtual void Start (){
		// The static coin total rises by one for each coin instance that starts.
		PlayerSuperscript.numberCoins++;
		firstPos = transform.position;
		}
		
		public virtual void Update (){
		if(PlayerSuperscript.hasRestarted) {
			transform.position = firstPos;
			taken = false;
		}
		}
		
		public virtual void OnCollisionEnter (Collision collision){
		
		// taken keeps a coin from being credited twice if something hits it again before a
		// restart.
		if(!taken) {
		((PlayerSuperscript)GameObject.Find("PlayerCameraPrefab").GetComponent(typeof(PlayerSuperscript))).PlayCoin();
		PlayerSuperscript.takenCoins++;
		}
		
		taken = true;
		// ugly way of "removing" it...		
		var newPosition = transform.position;
		// Moving the coin to y = -9999 takes it out of play without destroying it, so Update can
		// return it to firstPos.
		newPosition.y = -9999;
		transform.position = newPosition;
		}
	}
