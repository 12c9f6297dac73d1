/*
 * Patient groups for norm areas; None comes last, with underlying value 5.
 */
namespace QuareVel.Abr.Model.NormArea
{
    public enum NormAreaPatientType
    {
        NewBorn,
        Child2Month,
        Child6Month,
        Child12Month,
        Adult,
        None
    }
}
