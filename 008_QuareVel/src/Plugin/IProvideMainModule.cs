/*
 * Extends IPlugin with a MainModule property that exposes a Type.
 */
using System;

namespace QuareVel.Plugin
{
    public interface IProvideMainModule : IPlugin
    {
        Type MainModule { get; }
    }
}
