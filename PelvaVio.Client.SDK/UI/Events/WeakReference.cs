/*
 * A typed wrapper over System.WeakReference. TryGetTarget returns false with a null target once
 * the referenced object has been collected.
 */
using System;

namespace PelvaVio.Client.SDK.UI.Events
{
    internal class WeakReference<T>
        where T : class 
    {
        private readonly WeakReference _obj;
        public WeakReference(T instance)
        {
            _obj = new WeakReference(instance);
        }
        public bool TryGetTarget(out T target)
        {
            target = _obj.Target as T;
            return target != null;
        }
    }
}
