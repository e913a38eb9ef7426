/*
 * Disposable temp item offering Delete and a SafeDelete variant.
 */
using System;

namespace PelvaVio.Core.Services
{
    public interface IManagedTempItem : IDisposable
    {
        void Delete();

        void SafeDelete();
    }
}
