namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Values for the Audiometry WIDGET.<para/>
    /// They reflect the different interpretations and status of the audiogram values for a left or right ear.
    /// </summary>
    public enum AudiogramThresholdResult:short
    {
        /// <summary>
        /// Values run from 0 to 52 without gaps. A new member should take the next free number so
        /// that existing codes keep their meaning.
        /// </summary>
        AirConductRight = 0,
        AirConductLeft=1,
        AirConductRightMask=2,
        AirConductLeftMask=3,
        BoneConductRightMastoid=4,
        BoneConductLeftMastoid=5,
        BoneConductRightMastoidMask=6,
        BoneConductLeftMastoidMask=7,
        BoneConductRightForeheadMask=8,
        BoneConductLeftForeheadMask=9,
        BoneConductForehead=10,
        /// <summary>
        /// The not-heard codes 11 to 21 pair one-for-one with codes 0 to 10, offset by 11. For
        /// example, AirConductRight 0 pairs with AirConductRightNotHeard 11.
        /// </summary>
        AirConductRightNotHeard=11,
        AirConductLeftNotHeard=12,
        AirConductRightMaskNotHeared=13,
        AirConductLeftMaskNotHeard=14,
        BoneConductRightMastoidNotHeard=15,
        BoneConductLeftMastoidNotHeard=16,
        BoneConductRightMastoidMaskNotHeard=17,
        BoneConductLeftMastoidMaskNotHeard=18,
        BoneConductRightForeheadMaskNotHeard=19,
        BoneConductLeftForeheadMaskNotHeard=20,
        BoneConductForeheadNotHeard=21,
                
        NotHeard=22,

        NotHeardRight = 23,
        NotHearedLeft = 24,
        LoudspeakerRight = 25,
        LoudspeakerLeft = 26,
        LoudspeakerBoth = 27,
        LoudspeakerRightNotHeard = 28,
        LoudspeakerLeftNotHeard = 29,
        LoudspeakerBothNotHeard = 30,

        /// <summary>
        /// The Iso codes 31 to 34 follow the mastoid codes 4 to 7 in the same order.
        /// </summary>
        BoneConductRightMastoidIso = 31,
        BoneConductLeftMastoidIso = 32,
        BoneConductRightMastoidMaskIso = 33,
        BoneConductLeftMastoidMaskIso = 34,



              //widget's values for free marker for audiogram
        ArrowUpBlack = 35,
        ArrowUpRed=36,
        ArrowUpBlue=37,


        //widget's values for UCL marker for HGA
        UclRight=38,
        UclLeft=39,
        UclBoth=40,


        //widget's values for ones declared not heard for bone cunduction with masking at contralateral/masked ear and data in normal range
        BcRMastoidNotHeardIso=41,
        BcLMastoidNotHeardIso=42,
        BcRMastoidMaskNotHeardIso=43,
        BcLMastoidMaskNotHeardIso=44,

        //values of MCL, binaural loudness differential and masked binaural points
        Nr_Bin_Loude_Mask_Same=45,
        Nr_Bin_Loudness_Mask=46,
        Nr_Bin_Loudness=47,
        Mcl_Masked=48,
        Mcl=49,
        Mcl_Pulsed=50,
        Masked_Bin=51,
        Masked_Bin_Loude_Pulse=52,
    }
}
