/*
 * Passes CxApi.Ads.HasRewardedVideo() to TriggerActivation on each condition check.
 */
using UnityEngine;

namespace LordaRel {
	public class RewardedVideoCachedCheck : CheckBase {
	
	
		protected override void CheckCondition() {
			TriggerActivation(CxApi.Ads.HasRewardedVideo());
		}
	}
}
