/*
 * History actions stored as short; entity actions are 1 to 3 and relation actions 11 to 13.
 */
namespace QuareVel.HistoryTracker
{
    public enum HistoryActionType : short
    {
        InsertEntity = 1,
        UpdateEntity = 2,
        DeleteEntity = 3,
        InsertRelation = 11,
        UpdateRelation = 12,
        DeleteRelation = 13
    }
}
