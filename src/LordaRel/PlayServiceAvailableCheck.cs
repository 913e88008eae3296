/*
 * Passes CxApi.Play.IsAvailable() to TriggerActivation on each condition check.
 */
using UnityEngine;

namespace LordaRel {
	public class PlayServiceAvailableCheck : CheckBase {
	
	
		protected override void CheckCondition() {
			TriggerActivation(CxApi.Play.IsAvailable());
		}
	}
}
