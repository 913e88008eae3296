/*
 * Horizontal alignment choices, with Left as the default.
 */
namespace HeavyDutyInspector
{	
	public enum Alignment
	{
		Left,
		Center,
		Right
	}
}
