using System;
using System.IO;
using System.Text;
using CSharpTest.Net.Serialization;

namespace PelvaVio.Client.DataModel.Services
{
	/// <summary>
	/// Writes the REST cache's keys (UTF-8 text) and values (bytes) with a length prefix, refusing
	/// any longer than the limit, so a damaged file cannot make the cache allocate a huge buffer.
	/// </summary>
	class LimitedSerializer : ISerializer<string>, ISerializer<byte[]>
	{
		private readonly int _limit;

		public LimitedSerializer(int limit)
		{
			_limit = limit;
		}

		void ISerializer<byte[]>.WriteTo(byte[] value, Stream stream)
		{
			if (value.Length > _limit)
				throw new InvalidDataException(String.Format("Value of {0} bytes exceeds the limit of {1}.", value.Length, _limit));
			new BinaryWriter(stream).Write(value.Length);
			stream.Write(value, 0, value.Length);
		}

		byte[] ISerializer<byte[]>.ReadFrom(Stream stream)
		{
			int length = new BinaryReader(stream).ReadInt32();
			if (length < 0 || length > _limit)
				throw new InvalidDataException(String.Format("Stored length {0} is outside the limit of {1}.", length, _limit));
			byte[] value = new byte[length];
			int read = 0, n;
			while (read < length && (n = stream.Read(value, read, length - read)) > 0)
				read += n;
			if (read != length)
				throw new EndOfStreamException();
			return value;
		}

		void ISerializer<string>.WriteTo(string value, Stream stream)
		{
			((ISerializer<byte[]>)this).WriteTo(Encoding.UTF8.GetBytes(value), stream);
		}

		string ISerializer<string>.ReadFrom(Stream stream)
		{
			return Encoding.UTF8.GetString(((ISerializer<byte[]>)this).ReadFrom(stream));
		}
	}
}
