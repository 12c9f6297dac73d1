namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// The result of a single measurement of a test as the viewers show it (e.g. one ASSR point).
    /// </summary>
    public enum DeviceTestResultCode
    {
        Untested = 0,
        Pass = 1,
        Fail = 2
    }
}
