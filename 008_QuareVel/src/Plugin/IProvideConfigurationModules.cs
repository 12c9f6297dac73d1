/*
 * Plugin that exposes an array of configuration module types.
 */
using System;
using System.Windows;

namespace QuareVel.Plugin
{
    public interface IProvideConfigurationModules : IPlugin
    {
        Type[] ConfigurationModules { get; }
    }
}
