/*
 * After delayTime seconds, the coroutine reports a sound at this object's position to the shared
 * ControllerScript instance, using the set radius and team list.
 */
using UnityEngine;
using System.Collections;

namespace ParagonAI{
	public class CreateSoundScript : MonoBehaviour {

		public int[] teamsThatShouldHear;

		public float radius = 40;
		
		public int delayTime = 1;

		public bool makeSoundOnAwake = true;
		// Use this for initialization
		void Start () {
			if(makeSoundOnAwake){
				StartCoroutine(MakeSound());
			}
		}
		
		IEnumerator MakeSound(){
			yield return new WaitForSeconds(delayTime);
			ControllerScript.Instance.CreateSound(transform.position, radius, teamsThatShouldHear);
		}
	}
}
