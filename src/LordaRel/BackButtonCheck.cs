/*
 * Reports true only on the frame the Escape key is released.
 */
using UnityEngine;

namespace LordaRel {
	public class BackButtonCheck : CheckBase {
	
		protected override void CheckCondition() {
			TriggerActivation(Input.GetKeyUp (KeyCode.Escape));
		}
	
	}
}
