namespace QuareVel.Automaton
{
    /// <summary>
    /// Carries a search value: a text, or a filter value.
    /// </summary>
    public class SearchTriggerContext : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the search value.
        /// </summary>
        public object SearchValue { get; protected set; }

        #endregion

        #region construction and finalization

        public SearchTriggerContext(object searchValue)
        {
            this.SearchValue = searchValue;
        }

        #endregion
    }
}
