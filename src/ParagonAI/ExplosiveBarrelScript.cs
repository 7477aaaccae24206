/*
 * The barrel subtracts incoming damage from health. Once health drops strictly below zero, it
 * spawns the explosion prefab if one is set and destroys itself.
 */
using UnityEngine;
using ParagonAI;

namespace ParagonAI{
	public class ExplosiveBarrelScript : MonoBehaviour{

		public GameObject explosion;

		public float health = 50;

		private bool exploded = false;

		private void Damage(float damage){
			
			health -= damage;
			
			if(health < 0 && !exploded){
				Detonate();
			}
		}

		private void SingleHitBoxDamage(float damage){
			health -= damage;
			
			if(health < 0 && !exploded){
				Detonate();
			}
		}

		private void Detonate(){

			// This flag blocks a second detonation from hits that arrive before Destroy takes
			// effect at the end of the frame.
			exploded = true;

			if(explosion){
				Instantiate(explosion, transform.position, transform.rotation);
			}
			
			Destroy(gameObject);
		}
	}
}
