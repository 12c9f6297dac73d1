using System;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.ResourceManager;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Command for changing the translation.
    /// </summary>
    public class ChangeTranslationCommand : CommandBase
    {
        /// <summary>
        /// Depends only on ISupportInternationalization, so any model implementing it can be given
        /// here, not only PatientManager.
        /// </summary>
        private readonly ISupportInternationalization model;
        private IMvcView mvcView;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeTranslationCommand"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="mvcView">The mvc view.</param>
        public ChangeTranslationCommand(ISupportInternationalization model, IMvcView mvcView)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");
            Contract.Requires<ArgumentNullException>(mvcView != null, "mvcView != null");
            this.model = model;
            this.mvcView = mvcView;
        }

        /// <summary>
        /// Implementaton of change translation command
        /// </summary>
        public override void Execute()
        {
            // Only a ChangeCultureTriggerContext switches the language; other contexts or a
            // missing trigger do nothing.
            if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is ChangeCultureTriggerContext)
            {
                var triggerContext = this.TriggerEventArgs.TriggerContext as ChangeCultureTriggerContext;

                // The culture from the trigger is passed on as given, and the model decides how
                // the switch is applied.
                this.model.ChangeLanguage(triggerContext.CultureInfo);
            }
        }
    }
}
