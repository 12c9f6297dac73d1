/*
 * Command that starts an instrument search on its Type1077Manager and needs no trigger context.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class StartSearchInstrumentsCommand : CommandBase
    {
        #region Fields
        private readonly Type1077Manager instrumentDataManager; 
        #endregion

        #region Constructors

        /// <summary>
        /// The manager is required by contract, and the command's Name is fixed to its class name.
        /// </summary>
        public StartSearchInstrumentsCommand(Type1077Manager model)
        {             
            Contract.Requires<ArgumentNullException>(model != null);
            
            Name = "StartSearchInstrumentsCommand";
            instrumentDataManager = model;
        }

        #endregion

        #region Methods

        #region CommandBase Members

        public override void Execute()
        {
            // Guards against a null manager again; with none, Execute silently does nothing.
            if (instrumentDataManager != null)
            {
                instrumentDataManager.SearchInstruments();
            }
        }       

        #endregion

        #endregion
    }
}
