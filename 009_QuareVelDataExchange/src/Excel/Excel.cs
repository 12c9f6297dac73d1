namespace QuareVel.DataExchange.Excel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.IO;
    using System.Linq;

    using GemBox.Spreadsheet;

    using QuareVel.DataExchange.Map;
    using QuareVel.DataExchange.Properties;
    using QuareVel.DataExchange.Set;
    using QuareVel.Localization;
    using QuareVel.Logging;
    using QuareVel.Plugin;
    using QuareVel.Singleton;
    using QuareVel.SystemConfiguration.PersistenceLayer;

    /// <summary>
    /// Represents an excel data exchange cell.
    /// </summary>
    [DebuggerDisplay("{Value}")]
    internal class Cell
    {
        public object Value
        {
            get; set;
        }

        public Cell(object value)
        {
            Value = value;
        }
    }
    /// <summary>
    /// Represents an excel data exchange column.
    /// </summary>
    [DebuggerDisplay("{FullIdentifier}")]
    internal class Column
    {
        /// <summary>
        /// Gets an identifier which identifies a column, w/out including any array index.
        /// </summary>
        public string Identifier { get; private set; }

        /// <summary>
        /// Gets an identifier which identifies a column, including any array index.
        /// </summary>
        public string FullIdentifier
        {
            get
            {
                if (ArrayIndex.HasValue)
                {
                    // The index is padded to at least two digits. Identifier "Temp" with index 3
                    // gives "Temp__03", and with index 123 gives "Temp__123". ColumnRegistry.Add
                    // builds predecessor identifiers with the same format, so the two must stay in
                    // step.
                    return String.Format("{0}__{1:###00}", Identifier, ArrayIndex);
                }
                return Identifier;
            }
        }
        /// <summary>
        /// Gets or sets a name of a Column, w/out including any array index.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets a name of a Column, including any array index.
        /// </summary>
        public string FullName
        {
            get
            {
                if (ArrayIndex.HasValue)
                {
                    // The identifier is used when no name is set. Name "Temperature" with index 3
                    // gives "Temperature [03]".
                    return String.Format("{0} [{1:###00}]", String.IsNullOrEmpty(Name) ? Identifier : Name, ArrayIndex);
                }
                return String.IsNullOrEmpty(Name) ? FullIdentifier : Name;
            }
        }
        /// <summary>
        /// FullIdentifier, equality and the hash code all follow this value, so it must not change
        /// while the column is held in a hashed collection.
        /// </summary>
        public int? ArrayIndex { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Column"/>.
        /// </summary>
        /// <param name="identifier">The column identifier.</param>
        /// <param name="name">The column name.</param>
        /// <param name="arrayIndex">The optional array index.</param>
        public Column(string identifier, string name, int? arrayIndex = null)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(identifier));

            this.Identifier = identifier;
            this.Name = name;
            ArrayIndex = arrayIndex;
        }

        /// <summary>
        /// Columns are equal when their full identifiers match exactly. Name is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherColumn = obj as Column;
            return otherColumn != null && this.FullIdentifier.Equals(otherColumn.FullIdentifier);
        }

        public override int GetHashCode()
        {
            // ReSharper disable once BaseObjectGetHashCodeCallInGetHashCode
            return GetType().GetHashCode() + FullIdentifier.GetHashCode();
        }
    }
    /// <summary>
    /// Defines a column registry.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    internal class ColumnRegistry
    {
        /// <summary>
        /// Defines a list of registered <see cref="Column"/>s.
        /// </summary>
        private readonly List<Column> internalRegistry;

        /// <summary>
        /// Gets the number of registered <see cref="Column"/>s.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return internalRegistry.Count;
            }
        }

        /// <summary>
        /// Gets all <see cref="Column"/>s.
        /// </summary>
        public Column[] GetAllColumns()
        {
            // This returns a copy, so callers cannot change the registry's order.
            return internalRegistry.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnRegistry"/> class.
        /// </summary>
        public ColumnRegistry()
        {
            internalRegistry = new List<Column>();
        }

        /// <summary>
        /// Adds a <see cref="Column"/> to the registry.
        /// </summary>
        /// <param name="column">Is the <see cref="Column"/> to be added to the registry.</param>
        /// <remarks>In case there is already a column w/ the same columnname, the column won't be added there.</remarks>
        public void Add(Column column)
        {
            // Columns without an index, or with an index of zero or below, are appended without
            // any duplicate check.
            if (column.ArrayIndex.HasValue)
            {
                if (column.ArrayIndex > 0)
                {
                    // An indexed column above zero is placed straight after its predecessor, which
                    // keeps array members together even when other columns were appended in
                    // between. For example, with [A, Temp__00, B], adding Temp__01 gives [A,
                    // Temp__00, Temp__01, B]. A duplicate full identifier is dropped without
                    // notice. So is a column whose predecessor is missing, such as Temp__03 before
                    // Temp__02.
                    if (!internalRegistry.Any(c => c.FullIdentifier.Equals(column.FullIdentifier)))
                    {
                        int arrayIndex = column.ArrayIndex.Value,
                            predecessorIndex = arrayIndex - 1;
                        String predessorColumnIdentifier = String.Format("{0}__{1:###00}", column.Identifier, predecessorIndex);
                        int predeccessorsIndex = internalRegistry.FindIndex(c => c.FullIdentifier.Equals(predessorColumnIdentifier));
                        if (predeccessorsIndex >= 0)
                        {
                            internalRegistry.Insert(predeccessorsIndex + 1, column);
                        }
                    }
                }
                else
                {
                    internalRegistry.Add(column);
                }
            }
            else
            {
                internalRegistry.Add(column);
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the colmun with the columnname is already registered.
        /// </summary>
        /// <param name="fullColumnIdentifier">The full identifier of the column.</param>
        /// <returns>True if a column with this full identifier is registered, otherwise false.</returns>
        public bool Contains(string fullColumnIdentifier)
        {
            // The full identifier must match exactly, so "Temp" does not match "Temp__00".
            return internalRegistry.Any(i => i.FullIdentifier.Equals(fullColumnIdentifier));
        }
    }
    /// <summary>
    /// Represents the Excel data-exchange component.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    public class ExcelDataExchangeComponent : IPlugin, IExportDataExchangeEntities
    {
        #region Implementation of IPlugin

        public static ExcelDataExchangeComponent Instance
        {
            get
            {
                return Singleton<ExcelDataExchangeComponent>.Instance;
            }
        }

        private ExcelDataExchangeComponent()
        {
            Name = DataExchangeResources.ExcelDataExchangeComponent_PluginName;
            Description = DataExchangeResources.ExcelDataExchangeComponent_PluginDescription;
            Fingerprint = Signatures.ComponentExcelDataExchange;
            DataExchangeSignature = Signatures.DataExchangeExcel;
            #region Localization
            // This registers the component's resources with the global lookup used for localized
            // text.
            QuareVel.ResourceManager.GlobalResourceEnquirer.Instance.RegisterResourceManager(QuareVel.ResourceManager.ComponentResourceManagementBase<DataExchangeResources>.Instance.ResourceManager);
            #endregion
            #region Server-licensing

            // The spreadsheet license is set here once, before any export can run through this
            // component.
            SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
            #endregion
        }

        public string Name
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }

        public Guid Fingerprint
        {
            get;
            private set;
        }
        #endregion
        #region Implementation of IDataExchange
        public Guid DataExchangeSignature
        {
            get;
            private set;
        }
        #endregion

        #region Implementation of IExportDataExchangeEntities

        public void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
            // Export work is delegated to the shared ExcelDataExchangeManager instance.
            ExcelDataExchangeManager.Instance.Export(dataExchangeEntities, map);
        }

        public List<RecordDescriptionSet> RecordDescriptionSets { get; private set; }

        public List<DataExchangeSetMap> RecordSetMaps { get; private set; }

        public List<Type> Types { get; private set; }

        public event EventHandler<ProgressingEventArgs> Progressing;

        public event EntityExchangedEventHandler DataExchanged;

        public void Import(IEnumerable<Tokens.DataExchangeTokenSet> dataExchangeTokenSets)
        {
        }

        public object Export(ExportType exportType, Guid testDetailId)
        {
            return null;
        }

        /// <summary>
        /// Only the entity-list export is supported. This overload always throws.
        /// </summary>
        public Stream Export<T>(T entity)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation of IProvideStorePriority
        public int StorePriority
        {
            get; private set;
        }
        #endregion

        #region Implementation of IPersist
        public QuareVel.DataPersistence.UnitOfWork Context
        {
            get;
            set;
        }
        #endregion
    }
}
