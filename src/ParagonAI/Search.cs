/*
 * The behaviour moves to the target's current position only once the agent is within
 * radiusToCallOffSearch of its destination. With no target it holds its own position, and
 * otherwise it keeps the previous targetVector.
 */
using UnityEngine;
using ParagonAI;

namespace ParagonAI{
	public class Search : CustomAIBehaviour{

		private float radiusToCallOffSearch;


		public Search(){}

		public override void Initiate(){
			base.Initiate();
			radiusToCallOffSearch = baseScript.radiusToCallOffSearch;
		}

		public override void AICycle(){
			if(baseScript.targetTransform && agent.remainingDistance <  radiusToCallOffSearch){
				targetVector = baseScript.targetTransform.position;
			}else if(!baseScript.targetTransform){
				targetVector = myTransform.position;
			}
		}
	}
}
