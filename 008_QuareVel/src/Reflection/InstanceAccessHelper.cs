#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;

using QuareVel.DataExchange.Description;
using QuareVel.Property;
using QuareVel.DataExchange;

#endregion

namespace QuareVel.Reflection
{
    /// <summary>
    /// Provides methods for generic value retrieving and setting using the reflection principle.
    /// </summary>
    public static class InstanceAccessHelper
    {
        #region Inner Types

        /// <summary>
        /// Provides information about the class members that can be accessed by the <see cref="InstanceAccessHelper"/>.
        /// </summary>
        [DebuggerDisplay("{PropertyName}: {OrderNumber}")]
        public class PropertyAccessInformation
        {
            #region Properties

            /// <summary>
            /// Gets the name of the property.
            /// </summary>
            public string PropertyName { get; private set; }

            /// <summary>
            /// Gets list of all <see cref="DataExchangeColumnAttribute"/>s that exists for the <see cref="PropertyName"/>.
            /// </summary>
            public List<DataExchangeColumnAttribute> DataExchangeColumnAttributes { get; private set; }

            /// <summary>
            /// Gets all property identifiers. These identifiers can be used for value retrieving and setting.
            /// If the property has any <see cref="DataExchangeColumnAttribute"/>s than the name used within the
            /// <see cref="DataExchangeColumnAttribute.Identifier"/> are added to this set. Further the <see cref="PropertyName"/> is added
            /// additionally. 
            /// </summary>
            public HashSet<string> DataExchangeIdentifiers { get; private set; }

            /// <summary>
            /// Gets or sets the order number of the property.
            /// </summary>
            public long OrderNumber { get; set; }

            /// <summary>
            /// Gets a reference to the <see cref="PropertyInfo"/> object of the property.
            /// </summary>
            public PropertyInfo PropertyInfo { get; private set; }

            #endregion

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="PropertyAccessInformation" /> class.
            /// </summary>
            /// <param name="propertyInfo">The information object for the property.</param>
            public PropertyAccessInformation(PropertyInfo propertyInfo)
            {
                PropertyName = propertyInfo.Name;
                PropertyInfo = propertyInfo;
                OrderNumber = DataExchangeColumnAttribute.OrderNumberUndefined;
                DataExchangeIdentifiers = new HashSet<string>();
                DataExchangeColumnAttributes = new List<DataExchangeColumnAttribute>();
            }

            #endregion

            #region Methods

            /// <summary>
            /// Adds a new data identifier to the list of identifiers if not already present in that list.
            /// </summary>
            /// <param name="dataExchangeIdentifier">The identifier to add.</param>
            public void AddDataExchangeIdentifier(string dataExchangeIdentifier)
            {
                Contract.Requires<ArgumentNullException>(dataExchangeIdentifier != null);

                // The HashSet check is redundant but harmless. Identifiers are case-sensitive.
                if (!DataExchangeIdentifiers.Contains(dataExchangeIdentifier))
                {
                    DataExchangeIdentifiers.Add(dataExchangeIdentifier);
                }
            }

            /// <summary>
            /// Adds a new data exchange attribute to the list of attributes if not already present.
            /// </summary>
            /// <param name="dataExchangeAttribute">The data exchange attribute to add.</param>
            public void AddDataExchangeAttribute(DataExchangeColumnAttribute dataExchangeAttribute)
            {
                Contract.Requires<ArgumentNullException>(dataExchangeAttribute != null);

                // Contains uses the attribute's Equals. For Attribute this is value equality over
                // fields, so two equal attributes are stored only once.
                if (!DataExchangeColumnAttributes.Contains(dataExchangeAttribute))
                {
                    DataExchangeColumnAttributes.Add(dataExchangeAttribute);
                }
            }

            /// <summary>
            /// Gets the data exchange column attribute.
            /// </summary>
            /// <param name="dataExchangeSystem">The data exchange system identifier of the <see cref="DataExchangeColumnAttribute"/>
            /// to get.</param>
            /// <returns>
            /// The instance of the <see cref="DataExchangeColumnAttribute"/> class.
            /// </returns>
            public DataExchangeColumnAttribute GetDataExchangeColumnAttribute(DataExchangeSystem dataExchangeSystem = DataExchangeSystem.Empty)
            {
                List<DataExchangeColumnAttribute> dataExchangeColumnAttributes;

                if (dataExchangeSystem != DataExchangeSystem.Empty)
                {
                    dataExchangeColumnAttributes = DataExchangeColumnAttributes
                        .Where(a => a.DataExchangeSystem == dataExchangeSystem)
                        .ToList();

                }
                else
                {
                    dataExchangeColumnAttributes = DataExchangeColumnAttributes;
                }

                DataExchangeColumnAttribute dataExchangeColumnAttribute = null;

                if (dataExchangeColumnAttributes != null)
                {
                    // An attribute with an identifier is preferred. Without one, the first
                    // attribute is taken. Null is returned only when the list is empty. With the
                    // Empty system, all attributes are considered.
                    dataExchangeColumnAttribute = dataExchangeColumnAttributes.FirstOrDefault(a => a.Identifier != null);

                    if (dataExchangeColumnAttribute == null)
                    {
                        dataExchangeColumnAttribute = dataExchangeColumnAttributes.FirstOrDefault();
                    }
                }

                return dataExchangeColumnAttribute;
            }

            /// <summary>
            /// Gets an identifier that is defined within an exchange attribute of the current property or the 
            /// <value name="PropertyName" /> if no data exchange identifier is defined.
            /// </summary>
            /// <param name="dataExchangeSystem">The data exchange system identifier to be retrieve.</param>
            /// <returns>
            /// The data exchange identifier.
            /// </returns>
            public string GetDataExchangeIdentifier(DataExchangeSystem dataExchangeSystem = DataExchangeSystem.Empty)
            {
                string dataExchangeIdentifier = null;

                DataExchangeColumnAttribute dataExchangeColumnAttribute = GetDataExchangeColumnAttribute(dataExchangeSystem);

                if (dataExchangeColumnAttribute != null)
                {
                    if (dataExchangeColumnAttribute.Identifier != null)
                    {
                        dataExchangeIdentifier = Convert.ToString(dataExchangeColumnAttribute.Identifier);
                    }
                }

                // An empty identifier string falls back to the property name as well.
                if (String.IsNullOrEmpty(dataExchangeIdentifier))
                {
                    dataExchangeIdentifier = PropertyName;
                }

                return dataExchangeIdentifier;
            }

            #endregion
        }

        #endregion

        #region Fields

        private const string DoubleEscapedReplacement = "\0\0";
        private const string NestedPropertySeparator = ".";
        private const string NestedPropertySeparatorReplacement = "\0";
        private static readonly object CacheLocker = new object();
        private static readonly Dictionary<Type, List<PropertyAccessInformation>> CachePropertyNames =
            new Dictionary<Type, List<PropertyAccessInformation>>();

        /// <summary>
        /// The character used to escape the nested property separator "." within property names.
        /// </summary>
        public static string EscapeCharacter = "$";

        /// <summary>
        /// Gets or sets the maximum number of nested properties the <see cref="InstanceAccessHelper"/> class accepts for nested
        /// property handling to prevent an infinitive loop otherwise it leads to an <see cref="OutOfMemoryException"/>.
        /// <para>
        /// The default limit is 100 nested properties.
        /// </para>
        /// </summary>
        public static long MaximumNumberOfNestedProperties = 100;

        #endregion

        #region Methods

        /// <summary>
        /// <para>
        /// Tries to get a specific value of an object instance by its name.
        /// </para>
        /// <para>
        /// If the <paramref name="propertyName" /> contains some nested properties, e.g "Level1.Level2" than this 
        /// method tries to read from "Level2" of the property "Level1". In consequence this method must be used recursively 
        /// to read values of deeply nested properties.
        /// </para>
        /// <para>
        /// Keep in mind that nested properties must be separated by the "." character, and that properties that contain
        /// a "." as a part of their names must be escaped using the escape character $. E.g.: "Parent.Address$StreetNo".
        /// </para>
        /// </summary>
        /// <typeparam name="TV">Type of the property to read.</typeparam>
        /// <typeparam name="TC">Type of the class instance.</typeparam>
        /// <param name="propertyName">Name of the property to read.</param>
        /// <param name="classInstance">The instance of the class containing the property to read.</param>
        /// <param name="propertyValue">Returns the found property or <c>null</c> if got no value.</param>
        /// <param name="context">Optional data conversion context to get.</param>
        /// <returns><c>true</c> if the property value could be retrieved, otherwise <c>false</c>.</returns>
        public static bool TryGetValue<TV, TC>([Localizable(false)] string propertyName, TC classInstance,
            out TV propertyValue, DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrWhiteSpace(propertyName));

            string[] escapedPropertyNames = GetEscapedPropertyName(propertyName);

            // The depth check runs before any reflection, so a name that is too deep fails with
            // ArgumentOutOfRangeException instead of returning false.
            ThrowExceptionIfPropertyNameExceedsNestedPropertiesLimit(propertyName, escapedPropertyNames);

            return TryGetNestedPropertyValue(escapedPropertyNames, classInstance, out propertyValue, context);
        }

        /// <summary>
        /// <para>
        /// Tries to set a specific value of an object instance by its name.
        /// </para>
        /// <para>
        /// If the <paramref name="propertyName" /> contains some nested properties, e.g "Level1.Level2" than this 
        /// method tries to write to "Level2" of the property "Level1" with the given value. In consequence this method must be used recursively 
        /// to write values of deeply nested properties.
        /// </para>
        /// <para>
        /// Keep in mind that nested properties must be separated by the "." character, and that properties that contain
        /// a "." as a part of their names must be escaped using the escape character $. E.g.: "Parent.Address$StreetNo".
        /// </para>
        /// </summary>
        /// <typeparam name="TV">Type of the value to set; the value is converted to the type of the property.</typeparam>
        /// <typeparam name="TC">The type of the class instance.</typeparam>
        /// <param name="propertyName">Name of the property to write.</param>
        /// <param name="propertyValue">The value to set to the property.</param>
        /// <param name="classInstance">The instance of the class containing the property to read.</param>
        /// <param name="context">Optional data conversion context to set.</param>
        /// <returns><c>true</c> if the property value could be set, otherwise <c>false</c>.</returns>
        public static bool TrySetValue<TV, TC>([Localizable(false)] string propertyName, [Localizable(false)] TV propertyValue,
            ref TC classInstance, DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrWhiteSpace(propertyName));
            Contract.Requires<ArgumentNullException>(classInstance != null);

            string[] escapedPropertyNames = GetEscapedPropertyName(propertyName);

            ThrowExceptionIfPropertyNameExceedsNestedPropertiesLimit(propertyName, escapedPropertyNames);

            return TrySetNestedPropertyValue(escapedPropertyNames, propertyValue, ref classInstance, context);
        }

        /// <summary>
        /// Resets the cached handled type.
        /// </summary>
        public static void ResetCache()
        {
            // Clearing the cache forces every type to be reflected again on its next use. Lists
            // already handed to callers stay valid.
            lock (CacheLocker)
            {
                CachePropertyNames.Clear();
            }
        }

        #region Helpers

        /// <summary>
        /// Tries the create instance of the specified class type or a default value of the specified class type 
        /// if not possible to instantiate because no accessible constructor exists.
        /// </summary>
        /// <typeparam name="T">Type of the object to instantiate.</typeparam>
        /// <param name="constructionInfo">The entity construction information to pass to an specific constructor if an accessible
        /// constructor exists with signature  new (EntityConstructionInfo).</param>
        /// <param name="instance">Returns the instance of the specified class type or the default value of the specified class type <typeparamref name="T" />.</param>
        /// <returns>
        /// <c>true</c> if an creation of an object or instance is possible, otherwise <c>false</c>.
        /// </returns>
        public static bool TryCreateInstanceOrDefault<T>(EntityConstructionInfo constructionInfo, out T instance) where T : class
        {
            Contract.Requires<ArgumentNullException>(constructionInfo != null);

            instance = null;

            bool isCreated = false;

            try
            {
                /// If a public constructor with signature ctor(EntityConstructionInfo) exists, than use this constructor.
                /// Otherwise it is checked whether an parameterless constructor exists, that is not preferred but the 
                /// entity should then set its' internal QuareVel.Entity.IntState property accordingly.
                var constructionInfoList = new List<Type> { typeof(EntityConstructionInfo) };
                var constructionObjectList = new List<object> { constructionInfo };
                object result = null;

                // ctor(EntityConstructionInfo) is tried first. The parameterless constructor is
                // used only when that constructor is missing. GetConstructor finds public instance
                // constructors only.
                ConstructorInfo constructorInfo = typeof(T).GetConstructor(constructionInfoList.ToArray());

                if (constructorInfo == null)
                {
                    // Get from ctor()
                    constructorInfo = typeof(T).GetConstructor(new Type[0]);
                    if (constructorInfo != null)
                    {
                        result = constructorInfo.Invoke(new object[0]);
                    }
                }
                else
                {
                    // Get from ctor(EntityConstructionInfo)
                    result = constructorInfo.Invoke(constructionObjectList.ToArray());
                }

                if (result != null)
                {
                    // If the constructed object is not a T, instance becomes null while the method
                    // still reports true.
                    instance = result as T;
                    isCreated = true;
                }
            }
            catch (System.Exception)
            {
                isCreated = false;
            }

            return isCreated;
        }

        /// <summary>
        /// Gets all properties of a given type that are accessible by <see cref="InstanceAccessHelper" /> methods.
        /// </summary>
        /// <param name="type">The type of the class to get accessible properties from.</param>
        /// <param name="withDataExchangeColumnOnly">if set to <c>true</c> this method returns only properties that contains 
        /// a <see cref="DataExchangeColumnAttribute"/>.
        /// </param>
        /// <returns>
        /// A list containing the found accessible properties.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        public static IEnumerable<PropertyAccessInformation> GetPropertyAccessInformation(Type type, bool withDataExchangeColumnOnly = true)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            return GetFromCache(type, withDataExchangeColumnOnly);
        }

        /// <summary>
        /// Gets the property information for a given type and property name.
        /// </summary>
        /// <param name="type">The type of the class containing the property.</param>
        /// <param name="name">The name of the property to get.</param>
        /// <param name="withDataExchangeColumnOnly">if set to <c>true</c> the found property object must contains a <see cref="DataExchangeColumnAttribute"/>.
        /// </param>
        /// <returns>
        /// The property access information if the given type contains such a property, otherwise <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="type"/> is null.</exception>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed.")]
        public static PropertyAccessInformation GetPropertyAccessInformation(Type type, string name, bool withDataExchangeColumnOnly = true)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            return GetFromCache(type, name, withDataExchangeColumnOnly);
        }

        #endregion

        #region Private Methods

        private static bool TryGetNestedPropertyValue<TV, TC>(string[] propertyNames, TC classInstance, out TV propertyValue,
            DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(propertyNames != null);
            Contract.Requires<ArgumentNullException>(classInstance != null);

            propertyValue = default(TV);

            bool isGot = false;

            string propertyName = propertyNames[0];

            try
            {
                /// After spliting the propertyName into the nested properties to read
                /// we now can call for each property an own property getter.
                /// E.g.: "Parent.Address" contains two nested properties and will 
                /// produce a nested call of TryGetPropertyValue() first for the property 
                /// named Parent to give the Parent property instance and then second for the
                /// Address property out of the Parent instance to give out the right property
                /// value.
                if (propertyNames.Count() > 1)
                {
                    object nestedPropertyobject;

                    // A missing or null intermediate value makes the whole lookup return false
                    // without an error. Intermediate objects are never created here.
                    if (TryGetPropertyValue(propertyName, classInstance, out nestedPropertyobject) && nestedPropertyobject != null)
                    {
                        int dim = propertyNames.Length - 1;
                        var nestedPropertyNames = new string[dim];

                        Array.Copy(propertyNames, 1, nestedPropertyNames, 0, dim);

                        isGot = TryGetNestedPropertyValue(nestedPropertyNames, nestedPropertyobject, out propertyValue, context);
                    }
                }
                else
                {
                    isGot = TryGetPropertyValue(propertyName, classInstance, out propertyValue, context);
                }
            }
            catch (PropertyNotFoundException)
            {
                isGot = false;
            }

            return isGot;
        }

        private static bool TryGetPropertyValue<TV, TC>(string propertyName, TC classInstance, out TV propertyValue, DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
            Contract.Requires<ArgumentNullException>(classInstance != null);

            bool isGot = false;

            propertyValue = default(TV);

            if (classInstance != null)
            {
                Type type = classInstance.GetType();

                RegisterTypeInCache(type);

                PropertyInfo propertyInfo = GetPropertyInfoFromCache(type, propertyName);

                if (propertyInfo != null)
                {
                    // GetValue is outside the try block, so exceptions thrown by the getter and by
                    // indexed properties reach the caller. Only PropertyNotFoundException is
                    // caught higher up.
                    object propertyObjectValue = propertyInfo.GetValue(classInstance, null);

                    try
                    {
                        // A value that already has type TV is returned without conversion. A null
                        // property value is never "is TV", so it goes to DataConversionHelper.
                        if (propertyObjectValue is TV)
                        {
                            propertyValue = (TV)propertyObjectValue;
                            isGot = true;
                        }
                        else
                        {
                            // Try to convert the value to the type TV
                            bool isConverted = DataConversionHelper.TryConvertValue<TV>(propertyObjectValue, out propertyValue, context);

                            if (isConverted)
                            {
                                isGot = true;
                            }
                        }
                    }
                    catch (InvalidCastException)
                    {
                        // No solution in this case
                    }
                }
            }

            return isGot;
        }

        private static bool TrySetNestedPropertyValue<TV, TC>(string[] propertyNames, TV propertyValue, ref TC classInstance,
            DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(propertyNames != null);
            Contract.Requires<ArgumentNullException>(classInstance != null);

            bool isSet = false;

            string propertyName = propertyNames[0];

            try
            {
                /// After spliting the propertyName into the nested properties to write to
                /// we now can call for each property an own property setter.
                /// E.g.: "Parent.Address" contains two nested properties and will 
                /// produce a nested call of TrySetPropertyValue() first for the property 
                /// named Parent to give the Parent property instance and then second for the
                /// Address property out of the Parent instance to set the property value.
                if (propertyNames.Count() > 1)
                {
                    object nestedPropertyobject;

                    if (TryGetPropertyValue(propertyName, classInstance, out nestedPropertyobject) && nestedPropertyobject != null)
                    {
                        int dim = propertyNames.Length - 1;
                        var nestedPropertyNames = new string[dim];

                        Array.Copy(propertyNames, 1, nestedPropertyNames, 0, dim);

                        // The context is passed on in this recursive call. The parent object is
                        // read with the plain object getter. For a value-type parent, the boxed
                        // copy is changed and is not written back.
                        isSet = TrySetNestedPropertyValue(nestedPropertyNames, propertyValue, ref nestedPropertyobject, context);
                    }
                }
                else
                {
                    isSet = TrySetPropertyValue(propertyName, propertyValue, ref classInstance, context);
                }
            }
            catch (PropertyNotFoundException)
            {
                isSet = false;
            }

            return isSet;
        }

        private static bool TrySetPropertyValue<TV, TC>(string propertyName, TV propertyValue, ref TC classInstance,
            DataConversionContext context = null)
            where TC : class
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));
            Contract.Requires<ArgumentNullException>(classInstance != null);

            bool isSet = false;

            Type type = classInstance.GetType();

            // This does the same work as RegisterTypeInCache.
            if (!IsInCache(type))
            {
                /// Update the cache
                List<PropertyInfo> newPropertyInfo = type.GetProperties().ToList();
                AddToCache(type, newPropertyInfo);
            }

            PropertyInfo propertyInfo = GetPropertyInfoFromCache(type, propertyName);

            if (propertyInfo != null)
            {
                try
                {
                    // Try to convert the value to the type of the property
                    object convertedValue;

                    // The value is converted to the type of the context's target property when
                    // the context names one, otherwise to the type of the property to set.
                    bool isConverted = context != null && context.TargetSettings.PropertyInfo != null
                        ? DataConversionHelper.TryConvertValue<object>(propertyValue, out convertedValue, context)
                        : DataConversionHelper.TryConvertValue(propertyValue, propertyInfo.PropertyType, null, out convertedValue);

                    if (isConverted)
                    {
                        // Any failure, including a missing setter or a mismatched type, is
                        // swallowed and reported as false.
                        propertyInfo.SetValue(classInstance, convertedValue, null);
                        isSet = true;
                    }
                }
                catch (System.Exception)
                {
                    // No solution here
                }
            }

            return isSet;
        }

        #region Parser

        /// <summary>
        /// Gets all nested escaped properties handled in the given,  possibly nested, <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The full name of the property containing all necessary information for accessing the property value.</param>
        /// <returns>
        /// A list of all escaped properties names that are nested within the given <para name="propertyName"></para>.
        /// </returns>
        private static string[] GetEscapedPropertyName(string propertyName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(propertyName));

            var propertyNames = new List<string>();

            /// Start nested property handling of the property name
            /// 
            /// Because it is allowe to escape the nested property separator
            /// prepare the propertyName variable to handle the escaping.
            /// In this case we replace all double escaped escape characters within the
            /// propertyName by the DoubleEscapedReplacement string, than we replace all
            /// escaped nested property separators by the NestedPropertySeparatorReplacement 
            /// string. Now it is easier to split the propertyName string into the nested properties.
            string propertyEscapeCharacter = String.Format("{0}{0}", EscapeCharacter);
            string propertyEscapedNestedSeperator = String.Format("{0}{1}", EscapeCharacter, NestedPropertySeparator);
            string propertyNestedSeperatorReplacement = String.Format("{0}{1}", EscapeCharacter, NestedPropertySeparatorReplacement);

            // Escapes are rewritten before splitting so an escaped separator is not split on.
            // Example with "$": "Parent.Address$.No" becomes "Parent.Address$\0No", which splits
            // into "Parent" and "Address$\0No". Doubled escapes are replaced first, so "$$" stays
            // a literal escape character and cannot combine with a following "." into an escaped
            // separator.
            string[] nestedProperties = propertyName.Replace(propertyEscapeCharacter, DoubleEscapedReplacement)
                .Replace(propertyEscapedNestedSeperator, propertyNestedSeperatorReplacement)
                .Split(new[] { NestedPropertySeparator }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string nestedProperty in nestedProperties)
            {
                /// Replace all escaping characters after the split operations is finished
                string filteredProperty = nestedProperty.Replace(propertyNestedSeperatorReplacement, NestedPropertySeparator)
                    .Replace(EscapeCharacter, String.Empty)
                    .Replace(DoubleEscapedReplacement, EscapeCharacter);

                propertyNames.Add(filteredProperty);
            }
            // End nested properties handling

            return propertyNames.ToArray();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "This method should only throw a defined exception type.")]
        private static void ThrowExceptionIfPropertyNameExceedsNestedPropertiesLimit(string propertyName, string[] escapedPropertyNames)
        {
            // The depth is the number of separators, so "A.B.C" gives 2. An empty array from
            // GetEscapedPropertyName gives -1, which passes this check; indexing the first element
            // of that array later would then throw.
            int nestedProperties = escapedPropertyNames.Length - 1;

            if (nestedProperties > MaximumNumberOfNestedProperties)
            {
                throw new ArgumentOutOfRangeException(String.Format(CultureInfo.CurrentCulture,
                    "The requested property name {0} contains {1} nested properties but only {2} are allowed.", propertyName, nestedProperties - 1,
                            MaximumNumberOfNestedProperties));
            }
        }

        #endregion

        #region Cache

        /// <summary>
        /// Registers the given type in the cache list.
        /// </summary>
        /// <param name="type">The type to be registered in the cache.</param>
        private static void RegisterTypeInCache(Type type)
        {
            if (!IsInCache(type))
            {
                List<PropertyInfo> propertyInfoList = type.GetProperties().ToList();
                AddToCache(type, propertyInfoList);
            }
        }

        /// <summary>
        /// Adds all <see cref="PropertyAccessInformation"/>s to the cache list for a given type if the type has not be registered yet.
        /// </summary>
        /// <param name="type">The type that is the owner of the property objects.</param>
        /// <param name="propertyInfoList">The <see cref="PropertyInfo"/>s to register with the type.</param>
        private static void AddToCache(Type type, List<PropertyInfo> propertyInfoList)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            // A type with no public properties is never cached, so it is reflected again on every
            // call and lookups return null.
            if (propertyInfoList == null || !propertyInfoList.Any())
            {
                return;
            }

            if (!IsInCache(type))
            {
                List<PropertyAccessInformation> propertyAccessInformationList = new List<PropertyAccessInformation> ();
                bool containsOrderAttributes = false;

                /// Check for data exchange attribute and cache its identifier
                foreach (PropertyInfo propertyInfo in propertyInfoList)
                {
                    PropertyAccessInformation propertyAccessInformation = new PropertyAccessInformation(propertyInfo);

                    propertyAccessInformationList.Add(propertyAccessInformation);

                    List<DataExchangeColumnAttribute> dataExchangeAttributes =
                        propertyInfo.GetCustomAttributes(typeof(DataExchangeColumnAttribute), true)
                            .Cast<DataExchangeColumnAttribute>().ToList();

                    if (dataExchangeAttributes != null && dataExchangeAttributes.Any())
                    {
                        foreach (DataExchangeColumnAttribute dataExchangeAttribute in dataExchangeAttributes)
                        {
                            propertyAccessInformation.AddDataExchangeAttribute(dataExchangeAttribute);
                            // When several attributes are present, the last attribute read sets
                            // the order number, even if its value is OrderNumberUndefined.
                            propertyAccessInformation.OrderNumber = dataExchangeAttribute.OrderNumber;

                            if (dataExchangeAttribute.OrderNumber != DataExchangeColumnAttribute.OrderNumberUndefined)
                            {
                                containsOrderAttributes = true;
                            }

                            if (dataExchangeAttribute.Identifier != null)
                            {
                                string dataExchangeIdentifier = Convert.ToString(dataExchangeAttribute.Identifier);

                                if (!String.IsNullOrWhiteSpace(dataExchangeIdentifier))
                                {
                                    // Escape the data exchange identifier for nested property 
                                    // access also
                                    string[] escapedPropertyNames = GetEscapedPropertyName(dataExchangeIdentifier);

                                    if (escapedPropertyNames != null && escapedPropertyNames.Any())
                                    {
                                        // The escaped parts are joined with no separator, so an
                                        // identifier "A.B" is stored as "AB", while "A$.B" is
                                        // stored as "A.B". Lookups compare the caller's name
                                        // before it is split, segment by segment, against these
                                        // stored strings.
                                        string escapedPropertyName = String.Join(null, escapedPropertyNames);
                                        propertyAccessInformation.AddDataExchangeIdentifier(escapedPropertyName);
                                    }
                                }
                            }
                        }
                    }
                }

                // The list is built outside the lock. If two threads add the same type at once,
                // both can pass the IsInCache check above, and the second Dictionary.Add then
                // throws ArgumentException.
                lock (CacheLocker)
                {
                    List<PropertyAccessInformation> accessInformationList = propertyAccessInformationList;

                    // If the order attribute is used for at least one property than it is neccessary to reorder the property accessor list.
                    if (containsOrderAttributes)
                    {
                        accessInformationList = propertyAccessInformationList.OrderBy(pi => pi.OrderNumber).ToList();
                    }

                    CachePropertyNames.Add(type, accessInformationList);
                }
            }
        }

        /// <summary>
        /// Checks wheter a type is sotred in the <see cref="CachePropertyNames"/> list or not.
        /// </summary>
        /// <param name="type">The type to check.</param>
        /// <returns><c>true</c> if the given type is found in the cache, otherwise <c>false</c>.</returns>
        private static bool IsInCache(Type type)
        {
            bool isInCache;

            lock (CacheLocker)
            {
                isInCache = CachePropertyNames.ContainsKey(type);
            }

            return isInCache;
        }

        private static List<PropertyAccessInformation> GetFromCache(Type type, bool withDataExchangeColumnOnly = false)
        {
            List<PropertyAccessInformation> propertyAccessInformationList;

            lock (CacheLocker)
            {
                // RegisterTypeInCache takes CacheLocker again inside this lock. Monitor locks are
                // re-entrant on the same thread, so this does not deadlock.
                RegisterTypeInCache(type);

                CachePropertyNames.TryGetValue(type, out propertyAccessInformationList);
            }

            // The filter builds a new list. Without the filter, the cached list itself is
            // returned, and changes made by the caller alter the cache.
            if (withDataExchangeColumnOnly && propertyAccessInformationList != null)
            {
                propertyAccessInformationList = propertyAccessInformationList.Where(t => t.DataExchangeColumnAttributes.Any()).ToList();
            }

            return propertyAccessInformationList;
        }

        private static PropertyAccessInformation GetFromCache(Type type, object propertyName, bool withDataExchangeColumnOnly = false)
        {
            Contract.Requires<ArgumentNullException>(type != null);
            Contract.Requires<ArgumentNullException>(propertyName != null);

            PropertyAccessInformation propertyAccessInformation = null;

            lock (CacheLocker)
            {
                // withDataExchangeColumnOnly defaults to false here, so nested get and set can
                // reach every public property, whether or not it is marked.
                var propertyAccessInformationList = GetFromCache(type, withDataExchangeColumnOnly);

                if (propertyAccessInformationList != null && propertyAccessInformationList.Any())
                {
                    /// First try to find the property by the data exchange identifier.
                    /// 
                    /// On second try handle the property name as the name of the property.
                    propertyAccessInformation = propertyAccessInformationList.
                        FirstOrDefault(pai => pai.DataExchangeIdentifiers.Contains(propertyName));

                    if (propertyAccessInformation == null)
                    {
                        propertyAccessInformation = propertyAccessInformationList.
                            FirstOrDefault(pai => String.CompareOrdinal(pai.PropertyName, Convert.ToString(propertyName)) == 0);
                    }
                }
            }

            return propertyAccessInformation;
        }

        private static PropertyInfo GetPropertyInfoFromCache(Type type, object propertyName, bool withDataExchangeColumnOnly = false)
        {
            Contract.Requires<ArgumentNullException>(type != null);
            Contract.Requires<ArgumentNullException>(propertyName != null);

            PropertyInfo propertyInfo = null;

            PropertyAccessInformation propertyAccessInformation = GetFromCache(type, propertyName, withDataExchangeColumnOnly);

            if (propertyAccessInformation != null)
            {
                propertyInfo = propertyAccessInformation.PropertyInfo;
            }

            return propertyInfo;
        }

        #endregion

        #endregion

        #endregion
    }
}
