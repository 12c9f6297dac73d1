using System.Linq;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// The <see cref="MvcStateMachineConfigurator"/> as controllers create it, model before view.
    /// It adds the transitions of a model that edits its current item as a whole
    /// (<see cref="ISingleEditingModel"/>) and of the selection of a model.
    /// </summary>
    public class StateMachineConfigurator : MvcStateMachineConfigurator
    {
        public StateMachineConfigurator(StateMachine stateMachine, IModel model, IMvcView mvcView)
            : base(stateMachine, mvcView, model)
        {
        }

        /// <summary>
        /// Adding prepares a new item in the model and puts the view into adding mode, after
        /// pending modifications are handled.
        /// </summary>
        public TransitionDefinition SupportAdding()
        {
            return new TransitionDefinition()
                .AddFromTo(States.Viewing, States.Adding)
                .AddFromTo(States.Editing, States.Adding)
                .SetTrigger(Triggers.Add)
                .SetGuard(handleModificationGuard)
                .SetCommand(new CommandComposition(
                                new AddNewItemCommand(model as ISingleEditingModel),
                                new ChangeViewModeCommand(mvcView, ViewModeType.Adding)))
                .ApplyTo(stateMachine);
        }

        public TransitionDefinition SupportDeleting<TEntity>() where TEntity : class, new()
        {
            return SupportDeleting<TEntity>(model as IEntityMaintenanceModel<TEntity>, null);
        }

        public void SupportValidationAndSaving()
        {
            var isViewValidGuard = new IsViewValidGuard(mvcView);

            SupportValidationAndSaving(isViewValidGuard, new IsNotGuard(isViewValidGuard), new SaveCommand(model as ISingleEditingModel));
        }

        public void SupportRevertModification()
        {
            new TransitionDefinition()
                .AddFromTo(States.Adding)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.RevertModifications)
                .SetCommand(new CommandComposition(
                                new RevertModificationCommand(model as ISingleEditingModel),
                                new ClearUndoHistoryCommand()))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// A change of the selection in the view, after pending modifications are handled.
        /// </summary>
        public TransitionDefinition SupportChangeSelection<TEntity>() where TEntity : class, new()
        {
            return ChangeSelectionTransition<TEntity>(Triggers.ChangeSelection).SetGuard(handleModificationGuard).ApplyTo(stateMachine);
        }

        /// <summary>
        /// The trigger hands a <see cref="ChangeSelectionTriggerContext{TEntity}"/> or
        /// <see cref="ChangeCurrentItemTriggerContext{TEntity}"/> on to the model's selection,
        /// also while a new item is added (a selection within the item, as its access permissions).
        /// </summary>
        public TransitionDefinition SupportChangeSelectionSimple<TEntity>(Trigger trigger) where TEntity : class, new()
        {
            return ChangeSelectionTransition<TEntity>(trigger).AddFromTo(States.Adding).ApplyTo(stateMachine);
        }

        private TransitionDefinition ChangeSelectionTransition<TEntity>(Trigger trigger) where TEntity : class, new()
        {
            return new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .SetTrigger(trigger)
                .SetCommand(new ActionCommand(ChangeSelection<TEntity>));
        }

        private void ChangeSelection<TEntity>(object triggerContext) where TEntity : class, new()
        {
            var multiSelectionModel = model as IMultiSelectionModel<TEntity>;
            var singleSelectionModel = model as ISingleSelectionModel<TEntity>;
            var selectionContext = triggerContext as ChangeSelectionTriggerContext<TEntity>;
            var currentItemContext = triggerContext as ChangeCurrentItemTriggerContext<TEntity>;

            if (selectionContext != null && multiSelectionModel != null)
            {
                multiSelectionModel.ChangeSelectedItems(selectionContext.NewSelection);
            }
            else if (selectionContext != null && singleSelectionModel != null)
            {
                singleSelectionModel.ChangeSingleSelection(selectionContext.NewSelection != null ? selectionContext.NewSelection.FirstOrDefault() : null);
            }
            else if (currentItemContext != null && multiSelectionModel != null)
            {
                multiSelectionModel.ChangeFocusedItem(currentItemContext.NewSelection);
            }
            else if (currentItemContext != null && singleSelectionModel != null)
            {
                singleSelectionModel.ChangeSingleSelection(currentItemContext.NewSelection);
            }
        }
    }
}
