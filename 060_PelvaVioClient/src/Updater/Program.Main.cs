using System;

namespace PelvaVio.Client.Updater
{
	static partial class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Run(args);
		}
	}
}
