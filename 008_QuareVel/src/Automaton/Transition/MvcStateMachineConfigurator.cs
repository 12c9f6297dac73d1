/*
 * Registers transitions on a StateMachine for a model-view-controller module. Each Support method
 * builds a TransitionDefinition from source and target states, a trigger, guards and a composed
 * command, then applies it to the machine passed to the constructor. One HandleModificationGuard,
 * built from the view in the constructor, is shared by most of these transitions, so anything
 * later stored on it is seen by all of them. SupportValidationAndSaving fills SaveCommand and
 * DiscardCommand and hands them to that shared guard. SupportHandleModifications copies those
 * commands from the guard at the moment it runs, so it should be called after saving is
 * configured.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.Automaton.Command;
using QuareVel.Automaton.Guard;
using QuareVel.Infrastructure;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Properties;

namespace QuareVel.Automaton.Transition
{
    /// <summary>
    /// Holds the machine, view and model that every Support method wires together; a caller makes
    /// one instance per module and calls the Support methods it needs.
    /// </summary>
    public class MvcStateMachineConfigurator
    {
        /// <summary>
        /// Target of every ApplyTo call; also read by IsViewModeAllowedGuard when a view mode is
        /// prevented by other modes.
        /// </summary>
        protected readonly StateMachine stateMachine;
        /// <summary>
        /// View used for cleanup, view mode changes, validation, messages and entity selection
        /// checks; some methods cast it to optional interfaces.
        /// </summary>
        protected readonly IMvcView mvcView;
        protected readonly IModel model;
        /// <summary>
        /// Created once per configurator, so every transition that uses it shares one instance and
        /// sees the Save and Discard commands assigned to it later.
        /// </summary>
        protected readonly HandleModificationGuard handleModificationGuard;

        /// <summary>
        /// Set only by SupportValidationAndSaving; until then it is null, and the same instance is
        /// also given to the shared modification guard.
        /// </summary>
        public ICommand SaveCommand;
        /// <summary>
        /// Set together with SaveCommand; a DiscardChangesCommand bound to the view.
        /// </summary>
        public ICommand DiscardCommand;

        /// <summary>
        /// Each argument must be non-null, which the contract requirements enforce with
        /// ArgumentNullException.
        /// </summary>
        public MvcStateMachineConfigurator(StateMachine stateMachine, IMvcView mvcView, IModel model)
        {
            Contract.Requires<ArgumentNullException>(stateMachine != null);
            Contract.Requires<ArgumentNullException>(mvcView != null);
            Contract.Requires<ArgumentNullException>(model != null);

            this.stateMachine = stateMachine;
            this.mvcView = mvcView;
            this.model = model;

            // Built after the fields are set so it wraps the stored view; no Save or Discard
            // command is attached yet.
            handleModificationGuard = new HandleModificationGuard(this.mvcView);
        }

        /// <summary>
        ///     Support a view mode (such as editing or table) for a module.
        ///     The transition guard can be deactivated with an empty array parameter.
        /// </summary>
        /// <param name="viewModeOption">The view mode option.</param>
        /// <param name="transitionGuards">Array of guards. Ignored if empty.
        /// </param>
        public TransitionDefinition SupportViewMode(ViewModeOption viewModeOption, params IGuard[] transitionGuards)
        {
            // Starts empty and then receives the permission guard through the collection
            // initializer, so the permission check is always the first member.
            var guard = new GuardComposition(new IGuard[] { })
            {
                viewModeOption.PermissionGuard
            };

            // A null or empty list adds no further guards. Example: a mode prevented by two other
            // modes ends with three guards, permission plus one IsViewModeAllowedGuard per
            // preventing mode.
            if (viewModeOption.PreventedByAnyViewMode != null
                && viewModeOption.PreventedByAnyViewMode.Count > 0)
            {
                foreach (var otherViewMode in viewModeOption.PreventedByAnyViewMode)
                {
                    var viewModeGuard
                        = new IsViewModeAllowedGuard(stateMachine, viewModeOption.ViewMode, otherViewMode);
                    guard.Add(viewModeGuard);
                }
            }

            // Starting a module moves from Idle into the state tied to this view mode, and the
            // composed command clears undo history, refreshes the model and switches the view,
            // listed in that order.
            var transitionDefinition = new TransitionDefinition()
                .AddFromTo(States.Idle, viewModeOption.State)
                .SetTrigger(Triggers.StartModule)
                .SetGuard(guard)
                .SetCommand(new CommandComposition(
                                new ClearUndoHistoryCommand(),
                                new RefreshModelCommand(model),
                                new ChangeViewModeCommand(mvcView, viewModeOption.ViewMode)
                    )
                );

            // The definition is applied before the caller's guards are set, and it is returned so
            // the caller can keep configuring it.
            transitionDefinition.ApplyTo(stateMachine);

            if (transitionGuards != null)
            {
                // Each caller guard is passed to SetGuard in array order; an empty array runs no
                // call.
                foreach (var transitionGuard in transitionGuards) transitionDefinition.SetGuard(transitionGuard);
            }
            return transitionDefinition;
        }

        /// <summary>
        /// Passes null for the extra trigger, so no permission ids are supplied and permissionIds
        /// arrives as an empty array.
        /// </summary>
        public void SupportAddingWithDifferentModule<TEntity>(Type moduleType) where TEntity : class, new()
        {
            SupportAddingWithDifferentModule<TEntity>(moduleType, null);
        }

        /// <summary>
        /// Configures the Add trigger to hand a new entity to another module while the state stays
        /// Editing or Viewing.
        /// </summary>
        public void SupportAddingWithDifferentModule<TEntity>(Type moduleType, Trigger additionalTriggerToFire, params Guid[] permissionIds) where TEntity : class, new()
        {
            // Creates the new entity through the model seen as an ISingleEditingModel, changes to
            // the target module with the optional extra trigger, then cleans up this view.
            var switchModuleCommand = new CommandComposition(
                new AddNewEntityCommand<TEntity>(model as ISingleEditingModel),
                new ChangeModuleCommand(moduleType, additionalTriggerToFire),
                new CleanUpViewCommand(mvcView)
                );

            var transitionDefinition = new TransitionDefinition()
                .AddFromTo(States.Editing, States.Editing)
                .AddFromTo(States.Viewing, States.Viewing)
                .SetTrigger(Triggers.Add)
                .SetGuard(handleModificationGuard)
                .SetCommand(switchModuleCommand);

            transitionDefinition.ApplyTo(stateMachine);

            // Each id is registered by its own NeedsAnyPermission call after the definition is
            // applied.
            if (permissionIds != null)
            {
                foreach (var permissionId in permissionIds)
                {
                    transitionDefinition.NeedsAnyPermission(permissionId);
                }
            }
        }



        /// <summary>
        /// Same shape as the adding overload: no extra trigger and no permission ids.
        /// </summary>
        public void SupportEditingWithDifferentModule<TEntity>(Type moduleType) where TEntity : class, new()
        {
            SupportEditingWithDifferentModule<TEntity>(moduleType, null);
        }

        /// <summary>
        /// Configures the Edit trigger to pass the focused entity to another module as its data
        /// source.
        /// </summary>
        public void SupportEditingWithDifferentModule<TEntity>(Type moduleType, Trigger additionalTriggerToFire, params Guid[] permissionIds) where TEntity : class, new()
        {
            var guard = new GuardComposition();

            // The model is cast to IConsumeDataSource of the entity type before the module change
            // and view cleanup.
            var switchModuleCommand = new CommandComposition(
                new SetDataSourceCommand<TEntity>(model as IConsumeDataSource<TEntity>),
                new ChangeModuleCommand(moduleType, additionalTriggerToFire),
                new CleanUpViewCommand(mvcView)
                );

            // Editing elsewhere requires exactly one focused entity, checked through the view cast
            // to ICheckEntityAvailability; the modification guard is added after it.
            guard.Add(new IsOneEntityFocusedGuard<TEntity>(mvcView as ICheckEntityAvailability<TEntity>));
            guard.Add(handleModificationGuard);

            var transitionDefinition = new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.Edit)
                .SetGuard(guard)
                .SetCommand(switchModuleCommand);

            transitionDefinition.ApplyTo(stateMachine);

            if (permissionIds != null)
            {
                foreach (var permissionId in permissionIds)
                {
                    transitionDefinition.NeedsAnyPermission(permissionId);
                }
            }
        }

        /// <summary>
        /// GoBack is accepted from Idle, Viewing, Editing and Adding, each guarded by pending
        /// modification handling.
        /// </summary>
        public void SupportGoBack()
        {
            new TransitionDefinition()
                .AddFromTo(States.Idle)
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(Triggers.GoBack)
                .SetGuard(handleModificationGuard)
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand(),
                                new GoBackCommand()))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Builds a valid guard from the view and its negation, so exactly one of the two Save
        /// transitions below can pass for a given view state.
        /// </summary>
        public void SupportValidationAndSaving<T>(IEntityMaintenanceModel<T> savingModel) where T : class, new()
        {
            var isViewValidGuard = new IsViewValidGuard(mvcView);
            var isViewInvalidGuard = new IsNotGuard(isViewValidGuard);

            SupportValidationAndSaving(isViewValidGuard, isViewInvalidGuard, savingModel);
        }

        /// <summary>
        /// Wraps the maintenance model in a SaveCommand of the entity type and forwards to the
        /// general overload.
        /// </summary>
        public void SupportValidationAndSaving<T>(IGuard isViewValidGuard, IGuard isViewInvalidGuard, IEntityMaintenanceModel<T> savingModel) where T : class, new()
        {
            SupportValidationAndSaving(isViewValidGuard, isViewInvalidGuard, new SaveCommand<T>(savingModel));
        }

        /// <summary>
        /// Registers two Save transitions whose guards are meant to be complementary: one stores,
        /// the other only reports invalid data.
        /// </summary>
        protected void SupportValidationAndSaving(IGuard isViewValidGuard, IGuard isViewInvalidGuard, ICommand storeCommand)
        {
            // Runs the store command, switches the view to editing mode, marks the data saved and
            // enables revert, listed in that order.
            SaveCommand = new CommandComposition(
                storeCommand,
                new ChangeViewModeCommand(mvcView, ViewModeType.Editing),
                new SetSavedCommand(),
                new EnableRevertCommand(true)
                );

            DiscardCommand = new DiscardChangesCommand(mvcView);


            // Giving the commands to the shared guard lets every transition already built with it
            // offer saving or discarding pending edits.
            if (handleModificationGuard != null)
            {
                handleModificationGuard.DiscardCommand = DiscardCommand;
                handleModificationGuard.SaveCommand = SaveCommand;
            }

            // Valid data moves Adding to Editing after saving, while a save from Editing is
            // registered with Editing alone. Example: saving a new record with a valid view stores
            // it and leaves the module in Editing.
            new TransitionDefinition()
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding, States.Editing)
                .SetTrigger(Triggers.Save)
                .SetGuard(isViewValidGuard)
                .SetCommand(SaveCommand)
                .ApplyTo(stateMachine);

            // With invalid data the module stays in Editing or Adding and only displays the
            // resource message asking for corrections.
            new TransitionDefinition()
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(Triggers.Save)
                .SetGuard(isViewInvalidGuard)
                .SetCommand(new DisplayMessageCommand(mvcView, Resources.DataNotValidCorrectFirst))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Undo is accepted only in Adding or Editing, and only while IsUndoableGuard passes.
        /// </summary>
        public void SupportUndoing()
        {
            new TransitionDefinition()
                .AddFromTo(States.Adding)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.Undo)
                .SetGuard(new IsUndoableGuard())
                .SetCommand(new UndoCommand())
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Reverting has no guard; it runs the entity revert and then clears undo history so the
        /// reverted state cannot be undone again.
        /// </summary>
        public void SupportRevertModification<TEntity>(IEntityMaintenanceModel<TEntity> entityMaintenanceModel)
            where TEntity : class, new()
        {
            new TransitionDefinition()
                .AddFromTo(States.Adding)
                .AddFromTo(States.Editing)
                .SetTrigger(Triggers.RevertModifications)
                .SetCommand(new CommandComposition(
                    new RevertModificationCommand<TEntity>(entityMaintenanceModel),
                    new ClearUndoHistoryCommand()
                    ))
                .ApplyTo(stateMachine);
        }



        /// <summary>
        ///     Supports deleting entries.
        /// </summary>
        public TransitionDefinition SupportDeleting<TEntity>(IEntityMaintenanceModel<TEntity> deletingModel, IGuard transitionGuards, params Guid[] permissionIds) where TEntity : class, new()
        {
            return SupportDeleting<TEntity>(new DeleteEntityCommand<TEntity>(deletingModel), Resources.ReallyDeleteRecord, transitionGuards, permissionIds);
        }

        /// <summary>
        /// Deletion runs the given command and then refreshes the model, cast to
        /// IEntityMaintenanceModel of the entity type, from Editing or Viewing.
        /// </summary>
        public TransitionDefinition SupportDeleting<TEntity>(ICommand deleteCommand, string confirmQuestion, IGuard transitionGuards, params Guid[] permissionIds) where TEntity : class, new()
        {

            var transitionDefinition = new TransitionDefinition()
                .AddFromTo(States.Editing)
                .AddFromTo(States.Viewing)
                .SetTrigger(Triggers.Delete)
                .SetCommand(new CommandComposition(
                                deleteCommand,
                                new RefreshModelCommand<TEntity>(model as IEntityMaintenanceModel<TEntity>)
                ));

            if (permissionIds != null)
            {
                // The whole id array is passed in one call here, unlike the adding and editing
                // methods which pass ids one by one.
                transitionDefinition.NeedsAnyPermission(permissionIds);
            }

            var guard = new GuardComposition();
            // A selection guard is added only when the view implements the availability interface;
            // other views skip it.
            if (mvcView is ICheckEntityAvailability<TEntity>)
            {
                guard.Add(new AreEntitiesSelectedGuard<TEntity>(mvcView as ICheckEntityAvailability<TEntity>));
            }
            if (transitionGuards != null)
            {
                guard.Add(transitionGuards);
            }
            // The yes/no confirmation is added last, after the selection and caller guards, and
            // its expected answer is Yes.
            guard.Add(new AskSimpleQuestionGuard<TEntity>(confirmQuestion, AnswerOptionType.YesNo, AnswerType.Yes));
            // AddGuard is used instead of SetGuard, attaching the composed guard to the definition
            // before it is applied.
            transitionDefinition.AddGuard(guard);

            return transitionDefinition.ApplyTo(stateMachine);
        }

        /// <summary>
        /// Closing the module returns Adding, Editing or Viewing to Idle after the modification
        /// guard; no command is attached.
        /// </summary>
        public void SupportSuspending()
        {
            new TransitionDefinition()
                .AddFromTo(States.Adding, States.Idle)
                .AddFromTo(States.Editing, States.Idle)
                .AddFromTo(States.Viewing, States.Idle)
                .SetTrigger(Triggers.CloseModule)
                .SetGuard(handleModificationGuard)
                .ApplyTo(stateMachine);
        }

        /// <summary>
        ///     Supports a handling of modifications command. Note, that the commands for the handling are used
        ///     from the handleModificationGuard object.
        /// </summary>
        public void SupportHandleModifications()
        {
            // A separate guard with the abort question turned off, taking the Save and Discard
            // commands the shared guard holds right now, so later changes to the shared guard do
            // not reach it.
            var guard = new HandleModificationGuard(mvcView)
            {
                DiscardCommand = handleModificationGuard.DiscardCommand,
                SaveCommand = handleModificationGuard.SaveCommand,
                SupportAbortQuestion = false,
            };

            // Accepted from Idle as well as every working state, ending in Idle after cleaning up
            // the view and clearing undo history.
            new TransitionDefinition()
                .AddFromTo(States.Idle)
                .AddFromTo(States.Adding, States.Idle)
                .AddFromTo(States.Editing, States.Idle)
                .AddFromTo(States.Viewing, States.Idle)
                .SetTrigger(Triggers.HandleModifications)
                .SetGuard(guard)
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand()
                    ))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Switches to another module from any working state, passing the same trigger on to the
        /// module change.
        /// </summary>
        public void SupportSwitchModule(Trigger trigger, Type applicationModuleType, Type hostingAppComponentType = null)
        {
            new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(trigger)
                .SetGuard(handleModificationGuard)
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand(),
                                new ChangeModuleCommand(applicationModuleType, trigger)
                    ))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Combines the modification guard with the option's permission guard; the module change
        /// here receives only the module type, without a trigger.
        /// </summary>
        public void SupportSwitchModule(SwitchModuleOptions switchModuleOptions)
        {
            new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(switchModuleOptions.Trigger)
                .SetGuard(new GuardComposition(handleModificationGuard, switchModuleOptions.GetPermissionGuard()))
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand(),
                                new ChangeModuleCommand(switchModuleOptions.ModuleType)
                    ))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Help has no guard, so it runs even with unsaved changes.
        /// </summary>
        public void SupportGettingHelp()
        {
            new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(Triggers.Help)
                .SetCommand(new HelpCommand())
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Refreshing reloads the model only after the modification guard handles pending edits.
        /// </summary>
        public void SupportRefreshing()
        {
            new TransitionDefinition()
                .AddFromTo(States.Adding)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Viewing)
                .SetTrigger(Triggers.Refresh)
                .SetGuard(handleModificationGuard)
                .SetCommand(new RefreshModelCommand(model))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Caller guards come first and the modification guard last; a null list leaves only the
        /// modification guard.
        /// </summary>
        public void SupportStartAssistant(Trigger trigger, Type moduleType, IEnumerable<IGuard> guards = null)
        {
            var guardsToUse = new List<IGuard>();

            if (guards != null)
            {
                guardsToUse.AddRange(guards);
            }

            if (handleModificationGuard != null)
            {
                guardsToUse.Add(handleModificationGuard);
            }

            var guardComposition = new GuardComposition(guardsToUse.ToArray());

            // Cleans up, clears undo history, starts the assistant without extra arguments, then
            // refreshes the model, listed in that order.
            new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(trigger)
                .SetGuard(guardComposition)
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand(),
                                new StartAssistantCommand(moduleType, null),
                                new RefreshModelCommand(model)
                    ))
                .ApplyTo(stateMachine);
        }

        /// <summary>
        /// Builds its guard list the same way as the assistant method, caller guards first and the
        /// modification guard last.
        /// </summary>
        public void SupportExport(Trigger trigger, Type moduleType, IEnumerable<IGuard> guards = null)
        {
            var guardsToUse = new List<IGuard>();

            if (guards != null)
            {
                guardsToUse.AddRange(guards);
            }

            if (handleModificationGuard != null)
            {
                guardsToUse.Add(handleModificationGuard);
            }

            var guardComposition = new GuardComposition(guardsToUse.ToArray());

            // Cleans up, clears undo history, starts the data exchange module, then refreshes the
            // model, listed in that order.
            new TransitionDefinition()
                .AddFromTo(States.Viewing)
                .AddFromTo(States.Editing)
                .AddFromTo(States.Adding)
                .SetTrigger(trigger)
                .SetGuard(guardComposition)
                .SetCommand(new CommandComposition(
                                new CleanUpViewCommand(mvcView),
                                new ClearUndoHistoryCommand(),
                                new StartDataExchangeModuleCommand(moduleType),
                                new RefreshModelCommand(model)
                    ))
                .ApplyTo(stateMachine);
        }
    }
}
