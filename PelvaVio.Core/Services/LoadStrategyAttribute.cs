/*
 * Base attribute for strategy kinds: each supplies a key and builds an ILoadStrategy from a
 * LoadStatement.
 */
namespace PelvaVio.Core.Services
{
    using System;
    using PelvaVio.Core.Utils;

    [AttributeUsage(AttributeTargets.Class)]
    public abstract class LoadStrategyAttribute : Attribute, ILoaderLoader
    {
        public abstract string Key { get; }

        public abstract ILoadStrategy Create(LoadStatement statement);
    }
}
