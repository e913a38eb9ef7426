/*
 * Abstract base for scan commands: subclasses supply Execute, Dispose and the image event, and the
 * constructor ignores both its arguments.
 */
using System;
using PelvaVio.Core;    
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Scanner.Interfaces
{
    internal abstract class IScanTask : ICommandWithStatus, IDisposable
    {
        public abstract event ImageScannedEventHandler OnImageRecieved;

        protected IScanTask(string name, object sender)
        {
        }

        public abstract void Execute(IStatusAndControl control);
        public abstract void Dispose();
    }
}
