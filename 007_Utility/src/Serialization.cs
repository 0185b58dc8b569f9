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
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                formatter.Serialize(stream, obj);
            }
        }

        public static T DeserializeFromFile<T>(String path)
        {
            using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File));
                T obj = (T)formatter.Deserialize(stream);
                return obj;
            }
        }
    }
}
