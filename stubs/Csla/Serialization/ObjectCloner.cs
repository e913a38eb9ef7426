// Stand-in for the Csla library (3.x API), written for this project.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csla.Serialization
{
    /// <summary>
    /// Deep copies through binary serialization.
    /// </summary>
    internal static class ObjectCloner
    {
        internal static object Clone(object obj)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(buffer, obj);
                buffer.Position = 0;
                return formatter.Deserialize(buffer);
            }
        }
    }
}
