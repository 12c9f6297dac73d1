/*
 * Builds object instances through reflection by looking up a public constructor that fits the
 * runtime types of the supplied arguments. It also finds the element type of generic collections,
 * either from a Type or from an assembly-qualified type-name string. GetClass throws when no
 * constructor fits. The CreateInstanceOrDefault methods fall back to a parameterless constructor
 * and return null when there is none. Construction failures are logged through one shared static
 * logger, then wrapped in ReflectionHelperException or rethrown. The string parsers depend on
 * GetGenericTypeSearchPattern and return empty strings for any type name it does not recognize.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using QuareVel.Logging;
using QuareVel.Annotations;
using PresentationRes = QuareVel.Properties.Resources;

namespace QuareVel.Reflection
{
    public static class ReflectionHelper
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every method here.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("RelfectionHelper");
        /// <summary>
        /// Every element of args must be non-null, because its runtime type is read with GetType()
        /// before the try block. An empty array looks up the parameterless constructor.
        /// </summary>
        public static T GetClass<T>(object[] args) where T : class
        {
            T result = null;
            var types = new List<Type>();
            var parameters = new List<object>();
            foreach (var parameter in args)
            {
                types.Add(parameter.GetType());
                parameters.Add(parameter);
            }

            try
            {
                var constructorInfo = typeof(T).GetConstructor(types.ToArray());
                object entityInstance;
                if (constructorInfo != null)
                {
                    entityInstance = constructorInfo.Invoke(parameters.ToArray());
                }
                else
                {
                    // This exception is raised inside the try block and is not one of the specific
                    // types caught below. It is therefore caught by the final catch, logged there,
                    // and rethrown unchanged.
                    throw new ReflectionHelperException(string.Format(CultureInfo.InvariantCulture, "The requested class doesn't support the required constructor."));
                }

                if (entityInstance != null)
                {
                    result = (entityInstance as T);
                }
            }
            catch (ArgumentException argumentException)
            {
                // Each specific reflection failure is logged and wrapped with the same resource
                // message formatted with typeof(T). The original exception is kept as the inner
                // exception.
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(argumentException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, argumentException);
            }
            catch (MemberAccessException memberAccessException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(memberAccessException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, memberAccessException);
            }
            catch (TargetInvocationException targetInvocationException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                // A TargetInvocationException means T's constructor itself threw. That exception
                // is its InnerException, so after wrapping it sits two levels down.
                Logger.Error(targetInvocationException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, targetInvocationException);
            }
            catch (TargetParameterCountException targetParameterCountException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(targetParameterCountException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, targetParameterCountException);
            }
            catch (NotSupportedException notSupportedException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(notSupportedException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, notSupportedException);
            }
            catch (SecurityException securityException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(securityException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, securityException);
            }
            catch (System.Exception exception)
            {
                // Unlike the catches above, this one does not wrap the exception. The bare throw
                // rethrows it with its original stack trace.
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(exception, exceptionMessage);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Tries a constructor taking a single EntityConstructionInfo, then the parameterless one.
        /// Unlike GetClass it returns null, rather than throwing, when neither exists.
        /// </summary>
        [Obsolete("Use InstanceAccessHelper.TryCreateInstanceOrDefault")]
        public static T CreateInstanceOrDefault<T>(EntityConstructionInfo constructionInfo)
            where T : class
        {
            T result = null;

            var types = new List<Type>();
            var parameters = new List<object>();
            // The lookup uses the declared type rather than constructionInfo.GetType(), so a null
            // constructionInfo still matches that constructor and is passed to it as null.
            types.Add(typeof(EntityConstructionInfo));
            parameters.Add(constructionInfo);

            try
            {
                object entityInstance = null;

                var constructorInfo = typeof(T).GetConstructor(types.ToArray());
                if (constructorInfo == null)
                {
                    // An empty Type array selects the parameterless constructor.
                    constructorInfo = typeof(T).GetConstructor(new Type[] { });
                    if (constructorInfo != null)
                    {
                        entityInstance = constructorInfo.Invoke(new object[] { });
                    }
                }
                else
                {
                    entityInstance = constructorInfo.Invoke(parameters.ToArray());
                }

                if (entityInstance != null)
                {
                    result = (entityInstance as T);
                }
            }
            catch (ArgumentException argumentException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(argumentException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, argumentException);
            }
            catch (MemberAccessException memberAccessException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(memberAccessException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, memberAccessException);
            }
            catch (TargetInvocationException targetInvocationException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(targetInvocationException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, targetInvocationException);
            }
            catch (TargetParameterCountException targetParameterCountException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(targetParameterCountException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, targetParameterCountException);
            }
            catch (NotSupportedException notSupportedException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(notSupportedException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, notSupportedException);
            }
            catch (SecurityException securityException)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(securityException, exceptionMessage);
                throw new ReflectionHelperException(exceptionMessage, securityException);
            }
            catch (System.Exception exception)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, typeof(T));
                Logger.Error(exception, exceptionMessage);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Elements of constructorParameters must be non-null, since GetType() is called on each
        /// one outside any try block. A null or empty array goes straight to the parameterless
        /// constructor.
        /// </summary>
        public static object CreateInstanceOrDefault(
            Type instanceType,
            object[] constructorParameters)
        {
            Contract.Requires<ArgumentNullException>(instanceType != null);

            object result = null;

            var types = new List<Type>();
            var parameters = new List<object>();
            if (constructorParameters != null && constructorParameters.Any())
            {
                foreach(var constructorParameter in constructorParameters)
                {
                    types.Add(constructorParameter.GetType());
                    parameters.Add(constructorParameter);
                }
            }
            ConstructorInfo constructorInfo = null;
            // When arguments are given but no constructor fits them, constructorInfo stays null
            // and the parameterless fallback below runs, discarding the arguments. For example,
            // passing { "x" } to a type with only a default constructor returns a default
            // instance.
            if (types.Any())
            {
                try
                {
                    constructorInfo = instanceType.GetConstructor(types.ToArray());
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while seraching constructor in type {0}", instanceType);
                    throw;
                }
            }

            try
            {
                object entityInstance = null;
                if (constructorInfo == null)
                {
                    constructorInfo = instanceType.GetConstructor(new Type[] { });
                    if (constructorInfo != null)
                    {
                        entityInstance = constructorInfo.Invoke(new object[] { });
                    }
                }
                else
                {
                    entityInstance = constructorInfo.Invoke(parameters.ToArray());
                }

                if (entityInstance != null)
                {
                    result = entityInstance;
                }
            }
            catch (System.Exception exception)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, PresentationRes.ReflectionHelper_InstanceCreationFailure, instanceType);
                Logger.Error(exception, exceptionMessage);
                throw;
            }

            // Null only when neither a fitting constructor nor a parameterless one exists.
            return result;
        }

        public static Type GetBaseTypeFromIEnumerableInstance(object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            // Uses the runtime type, so a List<string> held in an object variable still yields
            // string.
            return GetBaseTypeFromIEnumerableInstance(entity.GetType());
        }

        /// <summary>
        /// Scans the implemented interfaces in the order GetInterfaces returns them and takes the
        /// first closed IEnumerable&lt;&gt;. For List&lt;int&gt; this gives int, and for string it
        /// gives char. If none is found the result stays object. This also happens for
        /// typeof(IEnumerable&lt;int&gt;) itself, because an interface type does not list itself
        /// among its interfaces.
        /// </summary>
        public static Type GetBaseTypeFromIEnumerableInstance(Type entityType)
        {
            Contract.Requires<ArgumentNullException>(entityType != null);

            var result = typeof(object);
            var enumerableInterfaces = entityType.GetInterfaces();
            foreach (var enumerableInterface in enumerableInterfaces)
            {
                if (enumerableInterface.IsGenericType &&
                    enumerableInterface.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    result = enumerableInterface.GetGenericArguments()[0];
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the element type name from a recognized collection type name. For
        /// "System.Collections.Generic.List`1[[System.Int32, mscorlib, Version=…]]" it starts right
        /// after the prefix and stops at the next comma, returning "System.Int32". If no comma
        /// follows, the length is negative and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetBaseTypeFromIEnumerableInstance(string entityType)
        {
            Contract.Requires<ArgumentNullException>(entityType != null);

            var result = string.Empty;
            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                var currentPosition = searchPattern.Length;
                var lengthOfTypeName = entityType.IndexOf(',', currentPosition) - currentPosition;
                result = entityType.Substring(currentPosition, lengthOfTypeName).Trim();
            }

            return result;
        }

        /// <summary>
        /// Takes the text between the prefix and the first "]]", splits it on commas and returns
        /// the second part trimmed. With the List example above that is "mscorlib". A missing "]]"
        /// makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetBaseTypeAssembly(string entityType)
        {
            Contract.Requires<ArgumentNullException>(entityType != null);

            var result = string.Empty;
            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                var currentPosition = searchPattern.Length;
                var indexOfEndTypeName = entityType.IndexOf("]]", currentPosition, StringComparison.Ordinal);
                var typeAssembly = entityType.Substring(currentPosition, indexOfEndTypeName - currentPosition)
                                             .Split(',')
                                             .Skip(1)
                                             .Take(1)
                                             .ToList();
                // ToList never returns null. The Any check covers a segment with no comma, such as
                // "[[System.Int32]]", which yields an empty string.
                if (typeAssembly != null && typeAssembly.Any())
                {
                    result = typeAssembly.ElementAt(0).Trim();
                }
            }

            return result;
        }

        /// <summary>
        /// Same split as GetBaseTypeAssembly, but keeps every part after the type name and joins
        /// them with ", ". The List example gives "mscorlib, Version=…" followed by the remaining
        /// culture and key parts.
        /// </summary>
        public static string GetFullBaseTypeAssembly(string entityType)
        {
            Contract.Requires<ArgumentNullException>(entityType != null);

            var result = new System.Text.StringBuilder();
            var searchPattern = GetGenericTypeSearchPattern(entityType);
            if (!string.IsNullOrEmpty(searchPattern))
            {
                var currentPosition = searchPattern.Length;
                var indexOfEndTypeName = entityType.IndexOf("]]", currentPosition, StringComparison.Ordinal);
                var typeAssemblyList = entityType.Substring(currentPosition, indexOfEndTypeName - currentPosition)
                                             .Split(',')
                                             .Skip(1)
                                             .ToList();
                if (typeAssemblyList != null && typeAssemblyList.Any())
                {
                    var separator = string.Empty;
                    foreach (var typeAssemblyEntry in typeAssemblyList)
                    {
                        // Empty parts, such as those from consecutive commas, are skipped. The
                        // separator is set only after the first appended part, so the result never
                        // starts with ", ".
                        if(!string.IsNullOrEmpty(typeAssemblyEntry))
                        {
                            result.AppendFormat("{0}{1}", separator, typeAssemblyEntry.Trim());
                            if(string.IsNullOrEmpty(separator))
                            {
                                separator = ", ";
                            }
                        }
                    }
                }
            }

            return result.ToString();
        }


        /// <summary>
        /// Recognizes only these four single-argument generic prefixes, matched with StartsWith.
        /// Any other type name, such as a Dictionary, yields an empty pattern, and callers then
        /// return empty strings.
        /// </summary>
        private static string GetGenericTypeSearchPattern(string entityType)
        {
            var searchPattern = string.Empty;
            if (entityType.StartsWith(@"System.Collections.Generic.List`1[["))
            {
                searchPattern = @"System.Collections.Generic.List`1[[";
            }
            else if (entityType.StartsWith(@"System.Collections.Generic.HashSet`1[["))
            {
                searchPattern = @"System.Collections.Generic.HashSet`1[[";
            }
            else if (entityType.StartsWith(@"System.Collections.Generic.ObjectEqualityComparer`1[["))
            {
                searchPattern = @"System.Collections.Generic.ObjectEqualityComparer`1[[";
            }
            else if (entityType.StartsWith(@"System.Collections.ObjectModel.Collection`1[["))
            {
                searchPattern = @"System.Collections.ObjectModel.Collection`1[[";
            }
            return searchPattern;
        }
    }
}
