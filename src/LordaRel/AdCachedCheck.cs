/*
 * Passes CxApi.Ads.HasAd() to TriggerActivation on each condition check.
 */
using UnityEngine;

namespace LordaRel {
	public class AdCachedCheck : CheckBase {
	
	
		protected override void CheckCondition() {
		TriggerActivation(CxApi.Ads.HasAd());
		}
	}
}
