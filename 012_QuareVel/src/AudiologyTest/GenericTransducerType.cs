namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// General kind of a transducer
    /// </summary>
    public enum GenericTransducerType
    {
        /// <summary>
        /// NotValid is 0, the value of an unset field of this type.
        /// </summary>
        NotValid = 0,
        Headphone = 1,
        InsertEarPhone = 2,
        EarProbe = 3,
        BoneConductor = 4,
        Speaker = 5
    }
}
