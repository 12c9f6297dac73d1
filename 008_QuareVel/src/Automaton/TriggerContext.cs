namespace QuareVel.Automaton
{
    /// <summary>
    /// Base of the data a trigger carries to the guards and commands of a transition.
    /// </summary>
    public abstract class TriggerContext
    {
    }
}
