/*
 * The hitbox scales incoming damage by damageMultiplyer and forwards it to helScript, and nothing
 * happens when helScript is unset. When a player hits a head hitbox with non-explosive damage, it
 * also counts a headshot, plays its sound and notifies the game panel.
 */
using UnityEngine;
using ParagonAI;

namespace ParagonAI{
	public class HitBox : DamageBase{
		
		public DamageBase helScript;

		public bool head;

		public float damageMultiplyer = 1;

		public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion){
			
			if(helScript){

				damage *= damageMultiplyer;

				helScript.ApplyDamage(damage, attackDir, attackerPos, attacker, isPlayer, isExplosion);

                if(head && isPlayer && !isExplosion)
                {
                    GameMgr.Instance.gameControll.headShootNum++;
                    AudioSourceManager.Instance.PlayGameSound("HeadShoot");
                    GamePanel.Instance.HeadShoot();
                }
            }
			
		}
	}
}
