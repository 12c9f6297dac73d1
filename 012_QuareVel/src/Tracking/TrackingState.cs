namespace QuareVel.Tracking
{
    /// <summary>
    /// The state of a tracking role (<see cref="TrackingRole.State"/>); only active roles are sent
    /// to the instruments.
    /// </summary>
    public enum TrackingState
    {
        Active = 1
    }
}
