/*
 * Declares a disposable logging scope that exposes the time it started.
 */
using System;

namespace PelvaVio.Core.Log
{
	public interface ILogContext : IDisposable
	{
		DateTime StartTime { get; }
	}
}
