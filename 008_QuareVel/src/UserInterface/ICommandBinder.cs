/*
 * Binds an ICommand to a component object and exposes a SourceType.
 */
using System;
using System.Windows.Input;

namespace QuareVel.UserInterface
{
    public interface ICommandBinder
    {
        Type SourceType { get; }
        void Bind(ICommand command, object component);
    }
}
