/*
 * Passes CxApi.DidShowStartMessage() to TriggerActivation on each condition check.
 */
using UnityEngine;

namespace LordaRel {
	public class DidShowStartMessageCheck : CheckBase {
	
		protected override void CheckCondition() {
			TriggerActivation(CxApi.DidShowStartMessage());
		}
	}
}
