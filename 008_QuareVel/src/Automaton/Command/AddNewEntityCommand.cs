/*
 * Adds a new item either to a binding list delivered with the trigger or, when no such list
 * arrives, through an editing model. The list and the created item are kept so that Undo can take
 * that same item out again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.UserInterface;

namespace QuareVel.Automaton.Command
{
    public class AddNewEntityCommand<TEntity> : CommandBase where TEntity : class, new()
    {
        private BindingList<TEntity> bindingList;
        private TEntity entity;
        private readonly UserInterface.ModelViewController.ISingleEditingModel model;

        /// <summary>
        /// Leaves the model null, so Execute acts only when the trigger carries a binding list
        /// context.
        /// </summary>
        public AddNewEntityCommand()
        {
            Name = "AddNewEntityCommand";
        }

        public AddNewEntityCommand(UserInterface.ModelViewController.ISingleEditingModel model)
            : this()
        {
            Contract.Requires<ArgumentNullException>(model != null);

            this.model = model;
        }
        public override void Execute()
        {
            BindingListTriggerContext<TEntity> triggerContext = this.TriggerEventArgs.TriggerContext as BindingListTriggerContext<TEntity>;
            if (triggerContext != null)
            {
                this.bindingList = triggerContext.EntityList;

                if (this.bindingList != null)
                {
                    // AddNew builds the item through the list itself; the reference is kept for
                    // Undo, which removes it only while the list still contains it.
                    this.entity = this.bindingList.AddNew();
                }
            }
            else
            {
                if (this.model != null)
                {
                    this.model.PrepareAddItem();
                }
            }
        }

        public void Undo()
        {
            if (this.bindingList != null && this.entity != null)
            {
                if (this.bindingList.Contains(this.entity))
                {
                    this.bindingList.Remove(this.entity);
                }
            }
        }
    }
}
