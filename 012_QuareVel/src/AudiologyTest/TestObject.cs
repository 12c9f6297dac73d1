namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Ear(s) that  carried out test procedure was performed on 
    /// </summary>
    public enum TestObject:short
    {
        ///<summary>
        ///value that means no ear
        ///</summary>
        None=0,
        ///<summary>
        ///just the left ear
        /// </summary>
        LeftEar=1,
        
        ///<summary>
        ///just the right ear
        ///</summary>
        RightEar=2,
        ///<summary>
        ///both ears
        ///</summary>
        BothEars=3
    }
}
