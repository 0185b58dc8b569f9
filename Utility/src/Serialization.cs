/*
 * Writes an object to a file with BinaryFormatter and reads it back. Writing replaces any existing
 * file. Reading opens the file read-only, checks each type name in the stream against a binder,
 * and casts the result to the requested type.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utility
{
    public static class Serialization
    {
        public static void SerializeToFile<T>(String path, T obj)
        {
            using (Stream stream = new FileStream(path, FileMode.Create))
            {
                // The File state is handed to serialization callbacks of the written types,
                // matching the state used when reading.
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                formatter.Serialize(stream, obj);
            }
        }

        public static T DeserializeFromFile<T>(String path)
        {
            using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                // The binder is set before Deserialize because it is consulted for each type name
                // as the stream is read.
                formatter.Binder = new OwnTypesBinder();
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Lets a file name only the program's own classes (its assemblies are not strong-named),
        /// primitive values, strings and the generic lists and dictionaries that hold them. Any
        /// other type stops the read before an object of it is built.
        /// </summary>
        private class OwnTypesBinder : SerializationBinder
        {
            public override Type BindToType(String assemblyName, String typeName)
            {
                // Passing true makes an unresolvable name throw instead of returning null.
                Type type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsOwnType(type))
                    throw new SerializationException("Type not allowed in this file: " + type.FullName);
                return type;
            }

            private static bool IsOwnType(Type type)
            {
                if (type.IsArray)
                    return IsOwnType(type.GetElementType());
                // For a closed generic such as List<int>, each argument is checked first, then the
                // open List`1 definition goes through the checks below.
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsOwnType(argument))
                            return false;
                    }
                    type = type.GetGenericTypeDefinition();
                }
                if (type.IsPrimitive || type == typeof(String))
                    return true;
                if (type.Assembly == typeof(Object).Assembly)
                    return type.Namespace == "System.Collections.Generic";
                // A missing or empty public key token means the assembly is not strong-named, so
                // strong-named assemblies outside the core library are refused.
                byte[] token = type.Assembly.GetName().GetPublicKeyToken();
                return token == null || token.Length == 0;
            }
        }
    }
}
