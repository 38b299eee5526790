/* Stand-in for the animal AI: AIBehaviors hands out the states on its animal, and PatrolState keeps
 * the route that the animal patrols. */
using UnityEngine;

namespace AIBehavior {

	public class AIBehaviors : MonoBehaviour {
		public T GetState<T> () {
			return GetComponent<T>();
		}
	}

	public class PatrolState : MonoBehaviour {
		public Transform PatrolPoints;

		public void SetPatrolPoints (Transform patrolPoints) {
			PatrolPoints = patrolPoints;
		}
	}
}
