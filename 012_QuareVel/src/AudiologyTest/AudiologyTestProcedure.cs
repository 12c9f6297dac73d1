namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Ear order in which a test procedure is carried out
    /// </summary>
    /// <remarks>Value Empty means there is no test procedure.</remarks>
    public enum AudiologyTestProcedure : short
    {
        /// <summary>empty value that means no audiology test</summary>
        Empty = 0,

        /// <summary>test carried out left only</summary>
        LeftOnly = 0x2,

        /// <summary>test carried out right only</summary>
        RightOnly = 0x4,

        /// <summary>test carried out left then right</summary>
        LeftRightSequential = 0x8,

        /// <summary>test carried out right then left</summary>
        RightLeftSequential = 0x10,

        /// <summary>test carried out right and left at the same time</summary>
        Simultaneous = 0x20
    }
}
