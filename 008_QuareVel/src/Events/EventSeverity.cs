/*
 * Event severity levels; Information is first and so is the default.
 */
namespace QuareVel.Events
{
	public enum EventSeverity
	{
		Information,
		Warning,
        Error, 
        Detail
	}
}
