/*
 * Help box message kinds; Error is zero, so it is the default.
 */
namespace HeavyDutyInspector
{
	public enum CommentType
	{
		Error,
		Info,
		None,
		Warning
	}
}
