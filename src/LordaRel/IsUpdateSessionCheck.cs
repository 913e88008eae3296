/*
 * Reports CxApi.IsUpdateSession() only after CxApi.IsInitDone() is true, and reports nothing
 * before that.
 */
using UnityEngine;

namespace LordaRel {
	public class IsUpdateSessionCheck : CheckBase {
	
		protected override void CheckCondition() {
			if (CxApi.IsInitDone()) {
				TriggerActivation(CxApi.IsUpdateSession());
			}
		}
	}
}
