/*
 * Carries one payload of any type in event arguments, fixed when the object is built.
 */
#region

using System;

#endregion

namespace PelvaVio.Core.EventBroker
{
	[Serializable]
	public class DataEventArgs<T> : EventArgs
	{
		readonly T data;
		public DataEventArgs( T data )
		{
			this.data = data;
		}
		public T Data
		{
			get { return data; }
		}
	}

}
