using System.Collections.Generic;
using System.Linq;
using QuareVel.PersistenceLayer;
using QuareVel.Singleton;

namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// Gives the instruments registered in the database.
    /// </summary>
    public class InstrumentManager
    {
        #region Singleton

        private InstrumentManager()
        {
        }

        public static InstrumentManager Instance
        {
            get { return Singleton<InstrumentManager>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The registered instruments, read anew on each call.
        /// </summary>
        public IEnumerable<Instrument> Instruments
        {
            get
            {
                using (var context = ApplicationModelContext.Create())
                {
                    return context.Instruments.ToList();
                }
            }
        }

        #endregion
    }
}
