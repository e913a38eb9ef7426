// Stand-in for the CSharpTest.Net library, written for this project: how BPlusTree writes its keys
// and values.
using System.IO;

namespace CSharpTest.Net.Serialization
{
    public interface ISerializer<T>
    {
        void WriteTo(T value, Stream stream);
        T ReadFrom(Stream stream);
    }
}
