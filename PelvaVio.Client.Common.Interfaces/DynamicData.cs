/*
 * Holds either a caller's callback or a fixed string; the string constructor routes Text through
 * GetData, so Text always calls a callback.
 */
namespace PelvaVio.Client.Common.Interfaces
{
	public class DynamicData : IDynamicData
	{
		public delegate string Callback();
		private Callback _callback;
		private string _data;

		private string GetData()
		{
			return _data;
		}

		public DynamicData(Callback callback)
		{
			_callback = callback;
		}

		public DynamicData(string data)
		{
			_data = data;
			_callback = GetData;
		}

		public string Text => _callback();
	}
}
