/*
 * Mirrors objectToCheck.activeSelf. When no object is assigned, TriggerActivation is not called.
 */
using UnityEngine;

namespace LordaRel {
	public class IsActiveCheck : CheckBase {

		public GameObject objectToCheck;

		protected override void CheckCondition() {
			if (objectToCheck != null) {
				TriggerActivation(objectToCheck.activeSelf);
			}
		}
	}
}
