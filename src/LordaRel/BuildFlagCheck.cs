/*
 * Reports whether CxApi.Settings has the build flag named by buildFlagName.
 */
using UnityEngine;

namespace LordaRel {
	public class BuildFlagCheck : CheckBase {

		public string buildFlagName;

		protected override void CheckCondition() {
			TriggerActivation(CxApi.Settings.HasBuildFlag(buildFlagName));
		}

	}
}
