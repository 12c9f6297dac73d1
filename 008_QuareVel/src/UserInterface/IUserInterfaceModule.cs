/*
 * Plugin contract that exposes an IProvideUserInterfaceModule, the startable and suspendable UI
 * module.
 */
using QuareVel.Plugin;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.UserInterface
{
    public interface IUserInterfaceModule : IPlugin
    {
        IProvideUserInterfaceModule UserInterfaceModule { get; }
    }
}
