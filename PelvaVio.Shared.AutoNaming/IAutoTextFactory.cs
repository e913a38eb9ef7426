/*
 * Extends the application contract so applications can be registered by application type.
 */
using System;

using BelnoRen.Proto;

namespace PelvaVio.Shared.AutoNaming
{
    public interface IAutoTextFactory : IAutoTextApplication
    {
        void RegisterFactory(String applicationType, IAutoTextApplication app);
    }
}
