/*
 * Writes Windows event log entries for BelnoRen exceptions in two passes. Given an exception, the
 * seven-argument WriteEvent only stashes the category, event id, arguments and entry type in its
 * Data. The two-argument WriteEvent later reads those values back and adds exception fields to the
 * thread's exception context. It then calls the seven-argument overload with a null exception,
 * which builds the message inserts and writes the entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;

namespace BelnoRen.Messages
{
    static class EventLogging
    {
        private const string LocalHost = ".";
        /// <summary>
        /// Serves both as the log name and as the type-name prefix that picks the raised-from
        /// frame.
        /// </summary>
        private const string BelnoRen = "BelnoRen";

        // EventLog construction is *extremely* expensive and slow for reasons unknown, keep a thread-cache!
        [ThreadStatic] private static EventLog _belnoRenLog = null;

        /// <summary>
        /// Logs each exception at most once, because the LoggedToEvent marker in Data makes repeat
        /// calls return early. Missing or mistyped stashed values fall back to category 2, the
        /// 0xc1007fff id, no arguments and Error.
        /// </summary>
        internal static void WriteEvent(EventSources source, BelnoRenException e)
        {
            int categoryId = 0;
            long eventId = 0;
            object[] args = null;

            if (null == e)
                return;

            // Prevent recursion!  No exceptions should be thrown in this method, ever
            if (e.Data.Contains("LoggedToEvent"))
                return;

            e.Data.Add("LoggedToEvent", null);
            
            categoryId = e.Data["Category"] is int ? (int)e.Data["Category"] : 2;
            eventId = e.Data["EventId"] is long ? (long)(ulong)(long)e.Data["EventId"] : 0xc1007fff;
            args = e.Data["Arguments"] is object[] ? (object[])e.Data["Arguments"] : new object[0];
            EventLogEntryType logType = e.Data["EventType"] is EventLogEntryType ? (EventLogEntryType)e.Data["EventType"] : EventLogEntryType.Error;

            // The write at the end sits inside this block, so the fields added here are present
            // when the seven-argument overload reads ExceptionContext.
            using (IThreadExceptionContext ctx = ExceptionContext.Add(ExceptionField.ExceptionGuid, e.InstanceGuid))
            {
                ctx.Add(ExceptionField.HelpLink, e.HelpLink);
                ctx.Add(ExceptionField.ExcpetionType, e.GetType().FullName);
                if (null != e.InnerException)
                {
                    Exception inner = e.GetBaseException();
                    // For example, an inner IOException with a different message gives
                    // System.IO.IOException(message); if the message is the same, only the type
                    // name is added.
                    ctx.Add(ExceptionField.BaseExcpetion, string.Format(inner.Message != e.Message ? "{0}({1})" : "{0}", inner.GetType().FullName, inner.Message));
                }

                try
                {
                    // Walks to the innermost BelnoRenException in the InnerException chain, so the
                    // raised-from frame points where the first vault error was thrown.
                    Exception find = e;
                    BelnoRenException current = e;
                    while (null != find)
                        current = (find = find.InnerException) as BelnoRenException ?? current;

                    StackTrace trace = new StackTrace(current, false);
                    // An exception that was constructed but never thrown has no frames, so the
                    // current call stack without its three innermost frames is used instead.
                    if (0 == trace.FrameCount)
                        trace = new StackTrace(3, false);

                    for (int i = 0; i < trace.FrameCount; i++)
                    {
                        StackFrame frame = trace.GetFrame(i);
                        MethodBase method = frame.GetMethod();
                        // Frames marked DebuggerNonUserCode, which includes every generated
                        // exception class, are skipped so the first BelnoRen caller is recorded.
                        if (null != method && method.GetCustomAttributes(typeof(System.Diagnostics.DebuggerNonUserCodeAttribute), true).Length <= 0)
                        {
                            Type type = method.ReflectedType;
                            if (null != type && type.GetCustomAttributes(typeof(System.Diagnostics.DebuggerNonUserCodeAttribute), true).Length <= 0)
                            {
                                // The first qualifying frame is recorded as Type.Method@ILoffset
                                // and the search stops.
                                if (type.FullName.StartsWith(BelnoRen) || type.FullName.StartsWith(BelnoRen))
                                {
                                    ctx.Add(ExceptionField.RaisedFrom,
                                        string.Format("{0}.{1}@{2}", type, method.Name, frame.GetILOffset() ));
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception failed)
                {
                    // Failures while inspecting frames only go to Trace; the entry is still
                    // written below.
                    Trace.WriteLine(failed);
                }

                WriteEvent(BelnoRen, source.ToString(), categoryId, logType, eventId, args, null);
            }
        }

        internal static void WriteEvent(string eventLog, string eventSource, int category, EventLogEntryType eventType, long eventId, object[] arguments, Exception error)
        {
            try
            {
                // A second stash on the same exception makes Data.Add throw on the existing
                // Category key; the outer catch swallows that, so the first values stay.
                if (null != error)
                {
                    error.Data.Add("Category", category);
                    error.Data.Add("EventId", eventId);
                    error.Data.Add("Arguments", arguments);
                    error.Data.Add("EventType", eventType);
                    return;
                }
                else
                {
                    string value;
                    IDictionary<string, string> keys = ExceptionContext.ToDictionary();

                    // Slot i takes the context value whose key is the name of ExceptionField i, so
                    // the slots line up with placeholders %1 to %15. Consumed keys are removed so
                    // that only leftover fields reach slot 14, and slot 0 is then overwritten with
                    // the event id.
                    string[] inserts = new string[15];
                    for (int i = 0; i < inserts.Length; i++) // Some require exact %12/13 index locations
                    {
                        string key = ((ExceptionField)i).ToString();
                        if (keys.TryGetValue(key, out value) && value != null)
                            inserts[i] = value.Trim();
                        keys.Remove(key);
                    }

                    // replace %1 with the exception id
                    inserts[0] = string.Format("0x{0:x8}", eventId);

                    // Append any extended fields to the end of the log ...
                    using (StringWriter writer = new StringWriter())
                    {
                        foreach (var kvp in keys)
                            writer.WriteLine("{0}: {1}", kvp.Key, kvp.Value);

                        inserts[14] = writer.ToString(); //%15
                    }

                    List<object> eventArgs = new List<object>();
                    eventArgs.AddRange(inserts);
                    // Caller arguments follow the 15 inserts, so they fill placeholders %16
                    // onward; the two-argument overload never passes null here.
                    eventArgs.AddRange(arguments);

                    byte[] binary = null;
                    
                    // The EventLog is cached per thread, so later calls on the same thread reuse
                    // it with the log and source it was first created with.
                    _belnoRenLog = _belnoRenLog ?? new EventLog(eventLog, LocalHost, eventSource);
                    _belnoRenLog.WriteEvent(new EventInstance(eventId, category, eventType), binary, eventArgs.ToArray());
                }
            }
            catch { } // Just eat any errors here ...
        }
    }
}
