// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Csla.Data
{
    /// <summary>
    /// Builds business objects through their non-public constructors and finds and calls their
    /// non-public DataPortal_XYZ methods.
    /// </summary>
    internal static class DataPortalMethods
    {
        private const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static T CreateInstance<T>()
        {
            try
            {
                return (T)Activator.CreateInstance(typeof(T), true);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Calls the parameterless method of that name (the most derived declaration).
        /// </summary>
        internal static void Call(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(Declared))
                {
                    if (method.Name == name && method.GetParameters().Length == 0)
                    {
                        Invoke(method, target, new object[0]);
                        return;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().FullName, name);
        }

        /// <summary>
        /// Calls the one-parameter method of that name whose parameter takes the criteria, picking
        /// the most specific parameter type (the most derived declaration among equals).
        /// </summary>
        internal static void Call(object target, string name, object criteria)
        {
            MethodInfo best = null;
            Type bestType = null;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(Declared))
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != name || parameters.Length != 1)
                        continue;
                    Type parameterType = parameters[0].ParameterType;
                    bool accepts = criteria == null ? !parameterType.IsValueType : parameterType.IsInstanceOfType(criteria);
                    if (!accepts)
                        continue;
                    if (best == null || (parameterType != bestType && bestType.IsAssignableFrom(parameterType)))
                    {
                        best = method;
                        bestType = parameterType;
                    }
                }
            }
            if (best == null)
                throw new MissingMethodException(target.GetType().FullName, name);
            Invoke(best, target, new object[] { criteria });
        }

        private static void Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                method.Invoke(target, arguments);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
