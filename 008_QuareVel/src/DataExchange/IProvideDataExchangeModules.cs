/*
 * A plugin that exposes data exchange UI parts: module types for import and configuration, and
 * System.Windows.Input commands for export and for showing configuration.
 */
using System;
using System.Windows.Input;

using QuareVel.Plugin;

namespace QuareVel.DataExchange
{
    public interface IProvideDataExchangeModules : IPlugin
    {
        Type ImportModule { get; }

        ICommand ExportCommand { get; }

        Type ConfigurationImportModule { get; }

        Type ConfigurationExportModule { get; }

        Type ConfigurationModule { get; }

        ICommand ShowConfigurationCommand { get;  }
    }
}
