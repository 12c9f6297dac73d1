using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.Exception;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Binds the types named in serialized data exchange and database blobs: the program's own
    /// types, plain values (primitives, enums, strings, dates, GUIDs), the generic collections and
    /// arrays of these. Any other type is refused: a binder returning null would let the serializer
    /// load it.
    /// </summary>
    internal sealed class DataExchangeSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// The binder of the serializers where their caller gives none.
        /// </summary>
        public static readonly DataExchangeSerializationBinder Instance = new DataExchangeSerializationBinder();

        private static readonly HashSet<Type> ValueTypes = new HashSet<Type> { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(Guid), typeof(Nullable<>) };

        /// <inheritdoc />
        public override Type BindToType(string assemblyName, string typeName)
        {
            // NetDataContractSerializer names mscorlib "0".
            var type = Type.GetType(typeName + ", " + (assemblyName == "0" ? typeof(object).Assembly.FullName : assemblyName));
            if (type == null || !IsAllowed(type))
            {
                throw ExceptionFactory.Instance.CreateException<SerializationException>(string.Format("The type {0} is not allowed in serialized data.", typeName));
            }

            return type;
        }

        private static bool IsAllowed(Type type)
        {
            if (type.HasElementType)
            {
                return IsAllowed(type.GetElementType());
            }

            if (type.IsConstructedGenericType)
            {
                return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
            }

            return type.Assembly == typeof(DataExchangeSerializationBinder).Assembly || type.IsPrimitive || type.IsEnum || ValueTypes.Contains(type)
                || type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel";
        }
    }
}
