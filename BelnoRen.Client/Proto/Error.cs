// Written for this project (no source of it came with the parts): the members that callers use
// beside the generated ones of the Error message in BelnoRenEntities.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using BelnoRen.Server;

namespace BelnoRen.Proto
{
    public sealed partial class Error
    {
        /// <summary>
        /// The catalogue's facility factories (BelnoRen.General, BelnoRen.Server, ...): each one's
        /// TryCreateException knows the error codes of its facility.
        /// </summary>
        private static readonly List<MethodInfo> Factories = FindFactories();

        private static List<MethodInfo> FindFactories()
        {
            List<MethodInfo> factories = new List<MethodInfo>();
            foreach (Type type in typeof(BelnoRenException).Assembly.GetTypes())
            {
                MethodInfo method = type.GetMethod("TryCreateException", BindingFlags.Public | BindingFlags.Static, null,
                    new[] { typeof(int), typeof(string), typeof(Exception).MakeByRefType() }, null);
                if (method != null)
                    factories.Add(method);
            }
            return factories;
        }

        /// <summary>The failure that <paramref name="e"/> reports, with its code and message.</summary>
        public static Error BuildFrom(Exception e)
        {
            return CreateBuilder().SetSuccess(false).SetCode(e.HResult).SetMessage(e.Message).Build();
        }

        /// <summary>
        /// The BelnoRen exception that the error's code stands for, carrying the error's message; a
        /// code that no facility knows gives a ServerReplyFailureException.
        /// </summary>
        public Exception AsException()
        {
            foreach (MethodInfo factory in Factories)
            {
                object[] args = { Code, Message, null };
                if ((bool)factory.Invoke(null, args))
                    return (Exception)args[2];
            }
            return new ServerReplyFailureException(Message);
        }
    }
}
