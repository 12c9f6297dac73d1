/*
 * Event data that carries one OperationStateType, set at construction; only subclasses can change
 * it afterwards through the protected setter.
 */
using System;

namespace QuareVel.InstrumentManagement
{
    public class OperationStateEventArgs : EventArgs
    {
        public OperationStateType State { get; protected set; }

        public OperationStateEventArgs(OperationStateType state)
        {
            this.State = state;
        }
    }
}
