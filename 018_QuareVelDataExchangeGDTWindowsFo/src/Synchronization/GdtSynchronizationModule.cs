namespace QuareVel.DataExchange.GDT.WindowsForms.Synchronization {
    using QuareVel.DataExchange.GDT.WindowsForms.Properties;
    using QuareVel.UserInterface;
    using System;

    /// <summary>
    /// Implements an application module for GDT synchronization.
    /// </summary>
    public class GdtSynchronizationModule : ApplicationComponentModuleBase<GdtDataExchangeManager, GdtSynchronizationMvcView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GdtSynchronizationModule" /> class.
        /// </summary>
        public GdtSynchronizationModule()
            : base()
        {
            // Fixed module id, so the id is the same across runs.
            Id = new Guid("F16EBDC3-B203-422E-9376-28F56F8FD95D");
            Name = Resources.GdtSynchronizationModule_ModuleName;
            ShortcutName = Resources.GdtSynchronizationModule_ModuleShortcutName;
            Description = Resources.GdtSynchronizationModule_ModuleDescription;

            // Created last and passed this, so the controller sees a module whose Id and names are
            // already set.
            Controller = new GdtSynchronizationController(this);
        }
    }
}
