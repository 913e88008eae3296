/*
 * How a stored path is expressed: relative to Assets, to Resources, or as a bare filename.
 */
using UnityEngine;

namespace HeavyDutyInspector
{
	public enum PathOptions { 
		RelativeToAssets, 
		RelativeToResources,
		FilenameOnly
	}
}
