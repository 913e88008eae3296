/*
 * Passes CxApi.Play.IsSignedIn() to TriggerActivation on each condition check.
 */
using UnityEngine;

namespace LordaRel {
	public class PlayServiceSignedInCheck : CheckBase
	{
		protected override void CheckCondition() {
			TriggerActivation(CxApi.Play.IsSignedIn());
		}
	}
}
