/*
 * Each AI cycle steers toward the last heard noise position until the agent is within
 * radiusToCallOffSearch of its destination or starts engaging. At that point the behaviour ends
 * and removes this component.
 */
using UnityEngine;
using ParagonAI;

namespace ParagonAI{
	public class InvestigateSound : CustomAIBehaviour{

		private float radiusToCallOffSearch;


		public InvestigateSound(){}

		public override void Initiate(){
			base.Initiate();
			radiusToCallOffSearch = baseScript.radiusToCallOffSearch;
		}

		public override void AICycle(){

			if(agent.remainingDistance <  radiusToCallOffSearch || baseScript.engaging){
				KillBehaviour();
			}else{
				targetVector = baseScript.lastHeardNoisePos;
			}
		}

		public override void OnEndBehaviour(){
			Destroy(this);
		}
	}
}
