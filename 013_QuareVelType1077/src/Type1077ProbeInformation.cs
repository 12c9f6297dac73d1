namespace QuareVel.Type1077
{
    /// <summary>
    /// A probe of a Type1077 instrument as a record of the instrument (header only): the base of
    /// <see cref="T1077ProbeCalibrationPrintDocument"/>, which nothing in the program uses yet.
    /// </summary>
    public class Type1077ProbeInformation : Type1077RecordBase
    {
    }
}
