/*
 * Carries an arbitrary data-source object for a trigger; any value, including null, is accepted,
 * and the private setter fixes it after construction.
 */
namespace QuareVel.Automaton
{
    public class DataSourceTriggerContext : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the DataSource.
        /// </summary>
        public object DataSource { get; private set; }

        #endregion

        #region construction and finalization
        public DataSourceTriggerContext(object dataSource)
        {
            this.DataSource = dataSource;
        }

        #endregion
    }
}
