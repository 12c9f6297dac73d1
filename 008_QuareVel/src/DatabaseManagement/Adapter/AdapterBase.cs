/*
 * Maps the entities of TEntity to rows of the table EntityHelper describes. SQL is built with
 * bracketed table and column names, and every value goes in as a parameter of a command from
 * Scope. FetchEntities reads all rows through Load and Fill, filters them in memory, then fills
 * each relation named by LoadWithRelation through LoadRelation. Store runs StoreEntity, which
 * checks by existence and update timestamp that the row wasn't deleted or changed since loading,
 * then inserts or updates it, and afterwards writes back-referencing related entities. Fill and
 * StoreEntity both leave EntityLoadInformation on the entity, and that marks it as loaded for the
 * next Store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.DatabaseManagement.Adapter
{
    /// <summary>
    /// Reads and writes the entities of one class in its table (<see cref="EntityHelper"/>) within a
    /// <see cref="DBScope"/>. The relations named by <see cref="LoadWithRelation"/> are loaded with the
    /// entities and stored with them.
    /// </summary>
    /// <typeparam name="TEntity">The entity class.</typeparam>
    public abstract class AdapterBase<TEntity> where TEntity : class, new()
    {
        #region Fields

        /// <summary>
        /// Relation names last given to LoadWithRelation; they stay in force for every later
        /// FetchEntities and Store on this adapter, and empty means no relations.
        /// </summary>
        private string[] _relationNames = new string[0];

        #endregion

        #region Constructors

        protected AdapterBase(DBScope scope)
        {
            Scope = scope;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the scope the adapter works in.
        /// </summary>
        protected DBScope Scope { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the relation properties that are loaded and stored with the entities.
        /// </summary>
        public void LoadWithRelation(params string[] relationNames)
        {
            // A null array becomes empty, so the relation loops in FetchEntities and Store need no
            // check.
            _relationNames = relationNames ?? new string[0];
            foreach (string relationName in _relationNames)
            {
                // The result is discarded: each name is looked up here so that whatever
                // GetRelation does with an unknown name happens now rather than at the first fetch
                // or store.
                EntityHelper.For<TEntity>().GetRelation(relationName);
            }
        }

        /// <summary>
        /// Loads the entities that fulfil the filter (all for none), with the relations asked for.
        /// </summary>
        public ICollection<TEntity> FetchEntities(Expression<Func<TEntity, bool>> filter = null)
        {
            // No WHERE clause: every row of the table is read and materialised before the filter
            // runs in memory, compiled anew on each call.
            IEnumerable<TEntity> entities = Load(EntityHelper.For<TEntity>(), null, null).Cast<TEntity>();
            if (filter != null)
            {
                entities = entities.Where(filter.Compile());
            }

            var result = entities.ToList();
            foreach (TEntity entity in result)
            {
                foreach (string relationName in _relationNames)
                {
                    // At least one query per entity and relation, e.g. 10 entities with 2
                    // relations issue 20 or more relation loads after the main SELECT.
                    LoadRelation(entity, EntityHelper.For<TEntity>().GetRelation(relationName));
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts the entity, or updates it where its row exists, with the relations asked for.
        /// </summary>
        public virtual void Store(TEntity entity)
        {
            // The entity goes first so that a key it receives here, a new Guid or an identity
            // value, is the one StoreRelation copies into related entities.
            StoreEntity(entity);
            foreach (string relationName in _relationNames)
            {
                StoreRelation(entity, EntityHelper.For<TEntity>().GetRelation(relationName));
            }
        }

        /// <summary>
        /// Stores one by one through the virtual single-entity Store, so an override of it applies
        /// here too; a failure stops the loop with the earlier entities already written through the
        /// scope.
        /// </summary>
        public virtual void Store(ICollection<TEntity> entities)
        {
            foreach (TEntity entity in entities)
            {
                Store(entity);
            }
        }

        /// <summary>
        /// Deletes the entity's row; its relations stay.
        /// </summary>
        public virtual void Delete(TEntity entity)
        {
            EntityHelper helper = EntityHelper.For<TEntity>();
            PropertyHelper primaryKey = helper.GetRequiredPrimaryKey();
            // Runs whatever the affected count, so an entity whose row is already gone raises no
            // error.
            Execute(string.Format(CultureInfo.InvariantCulture, "DELETE FROM [{0}] WHERE [{1}] = @Key", helper.TableName, primaryKey.ColumnName), primaryKey.GetValue(entity));
        }

        /// <summary>
        /// Reads the entity's columns again from its row.
        /// </summary>
        public void RefreshEntity(TEntity entity)
        {
            EntityHelper helper = EntityHelper.For<TEntity>();
            PropertyHelper primaryKey = helper.GetRequiredPrimaryKey();
            // Selects the columns in helper.Columns order, the order Fill reads them by index.
            using (DbCommand command = CreateCommand(string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM [{1}] WHERE [{2}] = @Key", ColumnList(helper), helper.TableName, primaryKey.ColumnName), primaryKey.GetValue(entity)))
            using (DbDataReader reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    throw ExceptionFactory.Instance.CreateException<ExecutionException>(Resources.RecordDoesNotExist);
                }
                // Fill also replaces the load information, so a following Store compares against
                // the timestamp just read.
                Fill(helper, entity, reader);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads the entities of a class, all or those whose column holds the value.
        /// </summary>
        private IList<object> Load(EntityHelper helper, string whereColumn, object value)
        {
            string sql = string.Format(CultureInfo.InvariantCulture, "SELECT {0} FROM [{1}]", ColumnList(helper), helper.TableName);
            if (whereColumn != null)
            {
                sql += string.Format(CultureInfo.InvariantCulture, " WHERE [{0}] = @Key", whereColumn);
            }

            var entities = new List<object>();
            using (DbCommand command = CreateCommand(sql, value))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Related entity types are built this way too, so they also need a public
                    // parameterless constructor, although only TEntity is constrained to have one.
                    object entity = Activator.CreateInstance(helper.EntityType);
                    Fill(helper, entity, reader);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Sets the columns of the entity from the reader's row and notes when it was loaded.
        /// </summary>
        private static void Fill(EntityHelper helper, object entity, DbDataReader reader)
        {
            // Column i comes from reader ordinal i, which holds because every SELECT lists
            // helper.Columns through ColumnList in the same order.
            for (int i = 0; i < helper.Columns.Count; i++)
            {
                helper.Columns[i].SetValue(entity, reader.GetValue(i));
            }
            // Records the load time and the entity's update timestamp; StoreEntity later compares
            // that timestamp with the row's to detect a concurrent change, and it stays null for
            // classes without one.
            helper.LoadInformation?.SetValue(entity, new EntityLoadInformation(DateTime.Now, (DateTime?)helper.UpdateTimestamp?.GetValue(entity)));
        }

        private void LoadRelation(object entity, PropertyHelper relation)
        {
            Type propertyType = relation.PropertyInfo.PropertyType;
            // For a collection property such as List<Order> this gives Order; for a single
            // reference it's null and the property type itself is the related entity.
            Type elementType = ElementType(propertyType);
            EntityHelper related = EntityHelper.For(elementType ?? propertyType);
            EntityHelper helper = EntityHelper.For(entity.GetType());
            IList<object> entities;
            switch (relation.Relation.JoinType)
            {
                case JoinType.ReferenceToOtherEntity:
                    // The entity's own OriginKey column holds the related entity's primary key; a
                    // null key loads nothing.
                    object key = helper.GetColumn(relation.Relation.OriginKey).GetValue(entity);
                    entities = key == null ? new List<object>() : Load(related, related.GetRequiredPrimaryKey().ColumnName, key);
                    break;
                case JoinType.BackReferenceFromOtherEntity:
                    // Back reference: related rows whose DestinationKey column equals this
                    // entity's OriginKey value.
                    object value = helper.GetColumn(relation.Relation.OriginKey).GetValue(entity);
                    entities = value == null ? new List<object>() : Load(related, relation.Relation.DestinationKey, value);
                    break;
                default:
                    // Every other join type goes through the intermediate table, keyed by this
                    // entity's primary key.
                    entities = LoadThroughIntermediateTable(related, relation.Relation, helper.GetRequiredPrimaryKey().GetValue(entity));
                    break;
            }

            if (elementType == null)
            {
                relation.PropertyInfo.SetValue(entity, entities.FirstOrDefault(), null);
                return;
            }

            // An interface-typed property gets a List of the element type; a concrete type is
            // created directly and must implement IList, or the cast throws.
            var collection = (IList)Activator.CreateInstance(propertyType.IsInterface ? typeof(List<>).MakeGenericType(elementType) : propertyType);
            foreach (object relatedEntity in entities)
            {
                collection.Add(relatedEntity);
            }
            relation.PropertyInfo.SetValue(entity, collection, null);
        }

        private IList<object> LoadThroughIntermediateTable(EntityHelper related, DbRelationAttribute relation, object key)
        {
            string sql = string.Format(CultureInfo.InvariantCulture, "SELECT [{0}] FROM [{1}] WHERE [{2}] = @Key", relation.DestinationKey, relation.IntermediateTable, relation.OriginKey);
            var parameters = new List<object> { key };
            if (!string.IsNullOrEmpty(relation.JoinConditionColumn))
            {
                // Optional fixed filter; its value becomes the second parameter, which
                // CreateCommand names @Condition because this SQL has no @P.
                sql += string.Format(CultureInfo.InvariantCulture, " AND [{0}] = @Condition", relation.JoinConditionColumn);
                parameters.Add(relation.JoinConditionValue);
            }

            var relatedKeys = new List<object>();
            using (DbCommand command = CreateCommand(sql, parameters.ToArray()))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    relatedKeys.Add(reader.GetValue(0));
                }
            }
            // Each key is loaded after the reader is closed, one query per key; a key without a
            // matching row adds nothing.
            return relatedKeys.SelectMany(k => Load(related, related.GetRequiredPrimaryKey().ColumnName, k)).ToList();
        }

        /// <summary>
        /// Stores the entities of a relation that refer back to the entity, pointing them at it.
        /// Referenced entities and intermediate tables are stored by their own adapters.
        /// </summary>
        private void StoreRelation(object entity, PropertyHelper relation)
        {
            if (relation.Relation.JoinType != JoinType.BackReferenceFromOtherEntity)
            {
                return;
            }

            object value = relation.GetValue(entity);
            // Read after StoreEntity has run, so a freshly generated key is the one copied.
            object key = EntityHelper.For(entity.GetType()).GetColumn(relation.Relation.OriginKey).GetValue(entity);
            // A collection yields its items and a single entity is wrapped; a null value becomes
            // one null element that the filter below drops.
            IEnumerable<object> relatedEntities = value is IEnumerable enumerable ? enumerable.Cast<object>() : new[] { value };
            foreach (object relatedEntity in relatedEntities.Where(e => e != null))
            {
                // Points the related entity at this one before storing it; only that entity's own
                // row is written, not its relations.
                EntityHelper.For(relatedEntity.GetType()).GetColumn(relation.Relation.DestinationKey).SetValue(relatedEntity, key);
                StoreEntity(relatedEntity);
            }
        }

        /// <summary>
        /// Inserts the entity or updates its row; an entity loaded before must not have been changed
        /// or deleted meanwhile. Sets its timestamps and a new key where it has none.
        /// </summary>
        private void StoreEntity(object entity)
        {
            EntityHelper helper = EntityHelper.For(entity.GetType());
            PropertyHelper primaryKey = helper.GetRequiredPrimaryKey();
            // An empty Guid key gets a new one before the existence check, so such an entity
            // always counts as new and is inserted.
            if (primaryKey.PropertyInfo.PropertyType == typeof(Guid) && Guid.Empty.Equals(primaryKey.GetValue(entity)))
            {
                primaryKey.SetValue(entity, Guid.NewGuid());
            }

            var loadInformation = helper.LoadInformation?.GetValue(entity) as EntityLoadInformation;
            DateTime? storedTimestamp = null;
            bool exists;
            // Without an update timestamp the key column is selected only to learn whether the row
            // exists.
            string timestampColumn = helper.UpdateTimestamp?.ColumnName ?? primaryKey.ColumnName;
            using (DbCommand command = CreateCommand(string.Format(CultureInfo.InvariantCulture, "SELECT [{0}] FROM [{1}] WHERE [{2}] = @Key", timestampColumn, helper.TableName, primaryKey.ColumnName), primaryKey.GetValue(entity)))
            using (DbDataReader reader = command.ExecuteReader())
            {
                exists = reader.Read();
                if (exists && helper.UpdateTimestamp != null && !reader.IsDBNull(0))
                {
                    storedTimestamp = Convert.ToDateTime(reader.GetValue(0), CultureInfo.InvariantCulture);
                }
            }

            // Load information marks an entity that came from the database, so a missing row means
            // it was deleted since.
            if (loadInformation != null && !exists)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Resources.RecordDeletedMeantime);
            }
            // E.g. the entity was loaded with 10:00:00 and the row has since been stored with
            // 10:05:00: the values differ and the store is refused. Null on both sides counts as
            // equal.
            if (loadInformation != null && helper.UpdateTimestamp != null && storedTimestamp != loadInformation.Timestamp)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Resources.RecordModifiedMeantime);
            }

            // One instant for all timestamp columns and the load information, so the noted
            // timestamp equals what is written.
            DateTime now = DateTime.Now;
            foreach (PropertyHelper column in helper.Columns.Where(c => c.Column is DbTimestampColumnAttribute))
            {
                var option = ((DbTimestampColumnAttribute)column.Column).TimestampSetOption;
                // OnInsertAndUpdate is set on every store, OnUpdate only when the row exists and
                // OnInsert only when it doesn't; on an update an OnInsert column keeps its earlier
                // value.
                if (option == TimestampSetOption.OnInsertAndUpdate || option == (exists ? TimestampSetOption.OnUpdate : TimestampSetOption.OnInsert))
                {
                    column.SetValue(entity, now);
                }
            }

            // A numeric key of 0 is an identity column: the database gives the new row its key.
            bool identityKey = !exists && primaryKey.PropertyInfo.PropertyType.IsPrimitive && Convert.ToInt64(primaryKey.GetValue(entity), CultureInfo.InvariantCulture) == 0;
            // Generated columns are never written, and the key is held apart so it can go last,
            // into the WHERE of an update or the column list of an insert.
            List<PropertyHelper> columns = helper.Columns.Where(c => !(c.Column is DbGeneratedColumnAttribute) && c != primaryKey).ToList();
            // An identity insert leaves the key out so the database assigns it.
            List<PropertyHelper> written = identityKey ? columns : columns.Concat(new[] { primaryKey }).ToList();
            // Parameters are numbered by position: with columns A and B the update is SET [A] =
            // @P0, [B] = @P1 WHERE [Id] = @P2, and an insert numbers the written list the same
            // way.
            string sql = exists
                ? string.Format(CultureInfo.InvariantCulture, "UPDATE [{0}] SET {1} WHERE [{2}] = @P{3}", helper.TableName, string.Join(", ", columns.Select((c, i) => string.Format(CultureInfo.InvariantCulture, "[{0}] = @P{1}", c.ColumnName, i))), primaryKey.ColumnName, columns.Count)
                : string.Format(CultureInfo.InvariantCulture, "INSERT INTO [{0}] ({1}) VALUES ({2})", helper.TableName, string.Join(", ", written.Select(c => "[" + c.ColumnName + "]")), string.Join(", ", written.Select((c, i) => "@P" + i)));
            // Values come in the same column order as the parameter numbers; any affected count
            // other than 1 fails the store.
            if (Execute(sql, (exists ? columns.Concat(new[] { primaryKey }) : written).Select(c => c.GetValue(entity)).ToArray()) != 1)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Resources.CouldNotWriteRecordToDatabase);
            }
            if (identityKey)
            {
                // @@IDENTITY gives the identity value last generated on the connection, the one
                // this insert just produced, and it becomes the entity's key.
                using (DbCommand command = CreateCommand("SELECT @@IDENTITY"))
                {
                    primaryKey.SetValue(entity, command.ExecuteScalar());
                }
            }

            // Fresh load information makes even a newly inserted entity count as loaded, so its
            // next Store gets the deleted and modified checks.
            helper.LoadInformation?.SetValue(entity, new EntityLoadInformation(now, (DateTime?)helper.UpdateTimestamp?.GetValue(entity)));
        }

        /// <summary>
        /// Creates a command of the scope whose parameters @Key (one value) or @P0, @P1, ... hold the values.
        /// </summary>
        private DbCommand CreateCommand(string sql, params object[] values)
        {
            DbCommand command = Scope.CreateDbCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                // Enum values are sent as their underlying integral value, e.g. a member with
                // value 2 of an int enum goes as int 2.
                object value = values[i] is Enum ? Convert.ChangeType(values[i], Enum.GetUnderlyingType(values[i].GetType()), CultureInfo.InvariantCulture) : values[i];
                // Any @P in the SQL switches to positional names; otherwise the first value is
                // @Key and later ones @Condition, which covers a key plus one condition.
                string name = sql.Contains("@P") ? "@P" + i : (i == 0 ? "@Key" : "@Condition");
                Scope.AddDbParameter(command, name, value);
            }
            return command;
        }

        private int Execute(string sql, params object[] values)
        {
            using (DbCommand command = CreateCommand(sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static string ColumnList(EntityHelper helper)
        {
            return string.Join(", ", helper.Columns.Select(c => "[" + c.ColumnName + "]"));
        }

        /// <summary>
        /// Gets the element type of a collection property; <c>null</c> for a single entity.
        /// </summary>
        private static Type ElementType(Type propertyType)
        {
            // String is excluded because it is IEnumerable too; a generic type that isn't
            // enumerable also gives null and counts as a single entity.
            return propertyType != typeof(string) && propertyType.IsGenericType && typeof(IEnumerable).IsAssignableFrom(propertyType)
                ? propertyType.GetGenericArguments()[0]
                : null;
        }

        #endregion
    }
}
