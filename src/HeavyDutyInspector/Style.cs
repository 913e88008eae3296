/*
 * Drawing style choice between a box and a line, Box first.
 */
using UnityEngine;

namespace HeavyDutyInspector
{
	public enum Style
	{
		Box,
		Line
	}
}
