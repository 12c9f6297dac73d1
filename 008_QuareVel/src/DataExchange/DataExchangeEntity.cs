/*
 * Models an exchanged entity as a tree: each node carries identifiers, a dotted namespace and a
 * pair of delegates that read and write its values, and holds child nodes in a list. The string
 * indexer takes a dotted name such as "A.B.Prop" and flattens the tree into a namespace-to-node
 * map. It then picks the node whose namespace best matches the name's prefix, strips that
 * namespace off, and calls the node's getter or setter with the rest. Nodes must be linked with
 * Add before the indexer is used, because a lookup only sees nodes reachable through the child
 * lists at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;

namespace QuareVel.DataExchange
{
    [DebuggerDisplay("{EntityNamespace}")]
    public class DataExchangeEntity 
    {
        /// <summary>
        /// Child nodes. Every constructor creates this list empty, so it is never null, and Add
        /// skips null entries.
        /// </summary>
        protected readonly List<DataExchangeEntity> DataExchangeEntities;
        /// <summary>
        /// Set only by the five-argument constructor, like the setter below. Nodes built by the
        /// other constructors have null delegates.
        /// </summary>
        private readonly Func<string, object> entityValueGetter;
        private readonly Action<string, object> entityValueSetter;

        #region Properties

        public virtual Guid Id { get; set; }

        public virtual Guid DataExchangeTransmissionId { get; set; }

        public virtual Guid ReferenceId { get; set; }

        public virtual Guid EntitySignature { get; set; }

        /// <summary>
        /// Set only by the five-argument constructor, which turns null into the empty string. It
        /// stays null on nodes built by the other constructors.
        /// </summary>
        public virtual string EntityNamespace { get; private set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        public virtual DataExchangeTransmission DataExchangeTransmission { get; set; }

        #endregion Properties

        #region Constructors

        public DataExchangeEntity()
        {
            DataExchangeEntities = new List<DataExchangeEntity>();
        }

        public DataExchangeEntity(Guid entitySignature, Guid referenceId)
            : this()
        {
            // Id is always a fresh Guid here; the caller's Guid goes into ReferenceId.
            Id = Guid.NewGuid();
            ReferenceId = referenceId;
            EntitySignature = entitySignature;
        }

        public DataExchangeEntity(Guid entitySignature, Guid id, string entityNamespace, Func<string, object> getter, Action<string, object> setter)
            : this()
        {
            Contract.Requires<ArgumentNullException>(getter != null);
            Contract.Requires<ArgumentNullException>(setter != null);

            Id = Guid.NewGuid();
            // The id argument becomes ReferenceId, not Id, which again gets a fresh Guid.
            ReferenceId = id;
            EntitySignature = entitySignature;
            EntityNamespace = entityNamespace ?? string.Empty;
            entityValueGetter = getter;
            entityValueSetter = setter;
        }

        #endregion Constructors

        #region Methods

        public void Add(DataExchangeEntity dataExchangeEntity)
        {
            Contract.Assume(DataExchangeEntities != null);

            if (dataExchangeEntity != null)
            {
                DataExchangeEntities.Add(dataExchangeEntity);
            }
        }

        public DataExchangeEntity Get(string entityNamespace)
        {
            // Searches only direct children, not deeper nodes, and returns null when no child has
            // exactly this namespace.
            return DataExchangeEntities.FirstOrDefault(e => e.EntityNamespace == entityNamespace);
        }

        public object this[string name]
        {
            get
            {
                // The lookup always returns a node, because the map contains this node and any
                // match count beats the starting value of -1.
                var propertyAssigner = GetResponsibleDataExchangeEntity(name);
                // Passes the name without the node's namespace and its dot, so for "A.B.Prop" on
                // node "A.B" the getter receives "Prop".
                var propertyName = GetEntityName(name, propertyAssigner.EntityNamespace);
                return propertyAssigner.entityValueGetter.Invoke(propertyName);
            }
            set
            {
                var propertyAssigner = GetResponsibleDataExchangeEntity(name);
                var propertyName = GetEntityName(name, propertyAssigner != null ? propertyAssigner.EntityNamespace : string.Empty);
                // When no node comes back, the assignment is dropped without error.
                if (propertyAssigner != null)
                {
                    propertyAssigner.entityValueSetter.Invoke(propertyName, value);
                }
            }
        }

        private DataExchangeEntity GetResponsibleDataExchangeEntity(string name)
        {
            // "A.B.Prop" yields the namespace "A.B"; a name without a dot yields the empty string.
            var propertyNamespace = GetEntityNamespace(name);
            DataExchangeEntity propertyHolder = null;
            var numberOfNamespaceMatchesMax = -1;
            foreach (var entities in GetAllEntities())
            {
                // An exact namespace match wins at once and ends the search.
                if (entities.Key.Equals(propertyNamespace))
                {
                    propertyHolder = entities.Value;
                    break;
                }
                var numberOfMatches = GetNumberOfNamespaceMatches(entities.Key, propertyNamespace);
                // Strict greater-than keeps the first node found among those with equal counts.
                // So, with no exact match, the node sharing the most leading segments is chosen.
                if (numberOfMatches > numberOfNamespaceMatchesMax)
                {
                    propertyHolder = entities.Value;
                    numberOfNamespaceMatchesMax = numberOfMatches;
                }
            }

            return propertyHolder;
        }

        private static int GetNumberOfNamespaceMatches(string entityNamespace, string entityNamespaceToFind)
        {
            var numberOfMatches = 0;
            // Counts how many leading dot-separated segments of entityNamespaceToFind form a
            // prefix of entityNamespace. If either one is empty, the count is 0.
            if (string.IsNullOrEmpty(entityNamespaceToFind))
            {
                return numberOfMatches;
            }
            if (string.IsNullOrEmpty(entityNamespace))
            {
                return numberOfMatches;
            }
            var sb = new StringBuilder();
            foreach (var ns in entityNamespaceToFind.Split('.'))
            {
                sb.Append(ns);
                var prefix = sb.ToString();
                // Compares whole segments: a node namespace "A.BX" scores 1 against "A.B", because
                // only "A" matches, while a node "A.B" scores 2 against "A.B.C".
                if (!(entityNamespace == prefix || entityNamespace.StartsWith(prefix + ".", StringComparison.Ordinal)))
                {
                    break;
                }
                numberOfMatches = numberOfMatches + 1;
                sb.Append(".");
            }

            return numberOfMatches;
        }

        private static string GetEntityNamespace(string entityName)
        {
            if (string.IsNullOrEmpty(entityName))
            {
                return string.Empty;
            }
            var lastIndexOfDot = entityName.LastIndexOf('.');
            // A leading dot (index 0) or no dot at all means the name has no namespace.
            if (lastIndexOfDot <= 0)
            {
                return string.Empty;
            }
            return entityName.Substring(0, lastIndexOfDot);
        }

        private static string GetEntityName(string entityName, string entityNamespace)
        {
            Contract.Requires(entityName != null);
            Contract.Requires(entityNamespace != null);
            // The name must be at least one character longer than the namespace, leaving room for
            // the separating dot.
            Contract.Requires<InvalidOperationException>(0 <= entityName.Length - entityNamespace.Length - 1);

            string name;
            if (entityName.LastIndexOf('.') <= 0)
            {
                name = entityName;
            }
            else if (string.IsNullOrEmpty(entityNamespace))
            {
                name = entityName;
            }
            else
            {
                // Cuts the namespace and one dot off the front. For example, "A.B.C.Prop" with
                // "A.B" gives "C.Prop", so segments beyond the node's namespace reach the getter
                // or setter.
                name = entityName.Substring(entityNamespace.Length + 1, entityName.Length - entityNamespace.Length - 1);
            }
            
            return name;
        }

        private Dictionary<string, DataExchangeEntity> GetAllEntities()
        {
            // Keys are namespaces; a null namespace on this node is stored as the empty string.
            var namespaceEntityMapping = new Dictionary<string, DataExchangeEntity> { { EntityNamespace ?? string.Empty, this } };
            foreach (var childEntity in DataExchangeEntities)
            {
                if (childEntity != null)
                {
                    var allEntities = childEntity.GetAllEntities();
                    foreach (var e in allEntities)
                    {
                        // Descendant namespaces are added as they are. Dictionary.Add throws
                        // ArgumentException when two nodes in the tree share a namespace, and
                        // ArgumentNullException when a namespace is null.
                        namespaceEntityMapping.Add(e.Value.EntityNamespace, e.Value);
                    }    
                }
            }
            return namespaceEntityMapping;
        }

        #endregion Methods
    }
}
