/*
 * Checks the BelnoRen exception catalogue: each typed exception's fixed HResult, resource message
 * and help link, and the per-facility factories that rebuild a typed exception from a code and
 * message. It also covers the event-log data on raised exceptions, writing an exception to the
 * event log once, a binary serialization round trip, and the thread-scoped exception context. The
 * factories are found by type name, and their static TryCreateException is called by reflection
 * through TryCreate. Tests that change process-wide state, such as MONO_EVENTLOG_TYPE or the
 * global context, restore it in finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using BelnoRen;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// The exception catalogue (014): each exception carries its fixed code, its text from the
    /// assembly's string resources and its help link, and the facility factories rebuild the typed
    /// exception from a code sent by the server. The factories are internal classes of the
    /// catalogue; they are reached by name, as a caller holding only the code would reach them.
    /// </summary>
    public class ExceptionsTests
    {
        /// <summary>
        /// Calls the facility's static TryCreateException(int, string, out Exception) by
        /// reflection, and fails if the type does not exist. Invoke writes the out value back into
        /// the third slot of the argument array, and that slot is null when the facility refuses
        /// the code.
        /// </summary>
        private static bool TryCreate(string facility, int hResult, string message, out Exception exception)
        {
            MethodInfo method = typeof(BelnoRenException).Assembly.GetType(facility, true).GetMethod("TryCreateException");
            // The null entry is the slot for the out parameter.
            object[] args = { hResult, message, null };
            bool created = (bool)method.Invoke(null, args);
            exception = (Exception)args[2];
            return created;
        }

        [Fact]
        public void ExceptionsCarryTheirCodesAndMessagesAndRebuildFromAServerErrorCode()
        {
            var raised = new FileAlreadyExistsException("report.pdf");

            Assert.Equal(unchecked((int)0xA1000003), raised.HResult);
            Assert.Equal("The file report.pdf already exists.", raised.Message);
            // The help link ends in the HResult written as eight lowercase hex digits.
            Assert.Equal("http://my.belnoren.example/HResult/a1000003", raised.HelpLink);

            Exception rebuilt;
            // The code and message alone are enough to get back the same type, its collision
            // interface, code, message and link.
            Assert.True(TryCreate("BelnoRen.General", raised.HResult, raised.Message, out rebuilt));
            Assert.IsType<FileAlreadyExistsException>(rebuilt);
            Assert.IsAssignableFrom<INameCollisionException>(rebuilt);
            Assert.Equal(raised.HResult, rebuilt.HResult);
            Assert.Equal(raised.Message, rebuilt.Message);
            Assert.Equal(raised.HelpLink, rebuilt.HelpLink);
        }

        #region messages of each facility

        [Fact]
        public void EachFacilityReadsItsOwnResourcesAndCodes()
        {
            var general = new ObjectNotFound();
            Assert.Equal(unchecked((int)0xE100000C), general.HResult);
            Assert.Equal("The requested object was not found.", general.Message);

            // Shared texts keep their arguments in the order the resource names them.
            var shared = new BelnoRen.Shared.PropNotFoundException("Invoice", "Total");
            // The placeholders in the resource text decide the order in which the two constructor
            // arguments appear.
            Assert.Equal("Property Not Found - The property 'Total' was not found on the 'Invoice' object", shared.Message);
            Assert.Equal("http://my.belnoren.com/HResult/e1010005", shared.HelpLink);

            // Keeps the status number and description as properties and builds the message from
            // both.
            var server = new BelnoRen.Server.HttpResponseException(503, "Unavailable");
            Assert.Equal(unchecked((int)0xE1020001), server.HResult);
            Assert.Equal("HTTP error 503: Unavailable", server.Message);
            Assert.Equal(503, server.ErrorNumber);
            Assert.Equal("Unavailable", server.Description);

            var client = new BelnoRen.Client.QueueNotFoundException("uploads");
            Assert.Equal(unchecked((int)0xE1030036), client.HResult);
            Assert.Equal("Queue uploads was not found.", client.Message);

            // This exception's message is the text passed in, not a resource text.
            var sdk = new BelnoRen.Client.ELTABEX_MaintenanceWindowException("Back at noon.");
            Assert.Equal(unchecked((int)0xE104000C), sdk.HResult);
            Assert.Equal("Back at noon.", sdk.Message);
        }

        [Fact]
        public void CallerMessageReplacesTheResourceTextAndKeepsTheCode()
        {
            var inner = new InvalidOperationException("401");
            // A caller's message replaces the resource text, but the code stays the type's own,
            // and the inner exception is kept as given.
            var expired = new InvalidUsernameOrPassword("Your session has expired. Sign in again.", inner);

            Assert.Equal("Your session has expired. Sign in again.", expired.Message);
            Assert.Same(inner, expired.InnerException);
            Assert.Equal(unchecked((int)0xA1000007), expired.HResult);
            // Without arguments the message comes from the resources.
            Assert.Equal("The username or password is incorrect.", new InvalidUsernameOrPassword().Message);
        }

        [Fact]
        public void AssertThrowsOnlyWhenTheConditionFails()
        {
            // Assert(true, ...) returns quietly, while Assert(false, message) throws its own type
            // with that message.
            BelnoRen.Server.ZipFailedException.Assert(true, "unused");
            var thrown = Assert.Throws<BelnoRen.Server.ZipFailedException>(() => BelnoRen.Server.ZipFailedException.Assert(false, "disk full"));
            Assert.Equal("disk full", thrown.Message);
            // This Assert overload takes only the condition.
            Assert.Throws<BelnoRen.Client.ELTABEX_BelnoRenServerCommunicationException>(() => BelnoRen.Client.ELTABEX_BelnoRenServerCommunicationException.Assert(false));
        }

        #endregion

        #region rebuilding from a code

        [Fact]
        public void FactoriesMapTheirCodesAndRefuseOthers()
        {
            Exception e;
            Assert.True(TryCreate("BelnoRen.General", unchecked((int)0xE100002E), "closed", out e));
            Assert.IsType<AccountClosedException>(e);
            Assert.True(TryCreate("BelnoRen.General", unchecked((int)0xE1000030), "suspended", out e));
            Assert.IsType<AccountSuspendedException>(e);
            Assert.True(TryCreate("BelnoRen.General", unchecked((int)0xA1000007), "bad password", out e));
            Assert.IsType<InvalidUsernameOrPassword>(e);

            // The server switch counts from its first code; 153 is the last entry, 127 is a gap.
            Assert.True(TryCreate("BelnoRen.Server.Server", unchecked((int)0xE1020001 + 152), "m", out e));
            Assert.IsType<BelnoRen.Server.ConflictingEntityReferencesException>(e);
            // Offset 127 has no case, so the factory returns false and leaves the out value null.
            Assert.False(TryCreate("BelnoRen.Server.Server", unchecked((int)0xE1020001 + 127), "m", out e));
            Assert.Null(e);
            // A code below the first one wraps around instead of landing on an early case.
            Assert.False(TryCreate("BelnoRen.Server.Server", unchecked((int)0xE1020000), "m", out e));

            Assert.True(TryCreate("BelnoRen.Shared.Shared", unchecked((int)0xE101002A), "m", out e));
            Assert.IsType<BelnoRen.Shared.InvalidNameException>(e);
            // A Shared code with no case is refused.
            Assert.False(TryCreate("BelnoRen.Shared.Shared", unchecked((int)0xE1010017), "m", out e));

            Assert.True(TryCreate("BelnoRen.DataExtraction.DataExtraction", unchecked((int)0xE1060065), "m", out e));
            Assert.IsType<BelnoRen.DataExtraction.NoOfficeConverterException>(e);

            // Each facility only knows its own codes.
            Assert.False(TryCreate("BelnoRen.General", unchecked((int)0xE1020001), "m", out e));
            Assert.False(TryCreate("BelnoRen.AppServer.AppServer", unchecked((int)0xE100000C), "m", out e));
            Assert.Null(e);
        }

        [Fact]
        public void RebuiltExceptionsAreNotQueuedForTheEventLog()
        {
            Exception rebuilt;
            TryCreate("BelnoRen.General", unchecked((int)0xE100000C), "from server", out rebuilt);
            // A rebuilt exception carries no EventId in Data, while a locally raised one has an
            // EventId and a Category of 1.
            Assert.False(rebuilt.Data.Contains("EventId"));

            var raised = new ObjectNotFound();
            Assert.Equal(0x4100000CL, raised.Data["EventId"]);
            Assert.Equal(1, raised.Data["Category"]);
        }

        #endregion

        #region identity, event log and serialization

        [Fact]
        public void LogToEventLogWritesAnExceptionOnlyOnce()
        {
            var error = new UnknownException("boom", new IOException("disk"));
            // Mono's event log takes ids up to 65535 only (the catalogue's are larger, and such a
            // write fails silently); its file log, set by MONO_EVENTLOG_TYPE, holds one file an entry.
            error.Data["EventId"] = 7L;
            // A unique folder per run, so entries left by other runs cannot match.
            string root = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + root);
            try
            {
                // A new thread: the log object is cached per thread.
                var writer = new System.Threading.Thread(() =>
                {
                    error.LogToEventLog(EventSources.All);
                    // A second write, for example from an outer handler.
                    error.LogToEventLog(EventSources.Both);
                });
                writer.Start();
                writer.Join();
            }
            finally
            {
                // Cleared in finally, so later log writes in this process use the default log
                // again.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }

            string[] entries = Directory.GetFiles(root, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText).ToArray();
            Directory.Delete(root, true);
            // Exactly one entry holds this exception's InstanceGuid, so the second call wrote
            // nothing; the entry is from the first call, with source All.
            string entry = Assert.Single(entries, text => text.Contains(error.InstanceGuid));
            Assert.Contains("Source: All", entry);
        }

        [Fact]
        public void SerializationRoundTripKeepsCodeMessageIdentityAndData()
        {
            // HttpResponseException's ErrorNumber and Description have to survive serialization
            // along with the base fields.
            var original = new BelnoRen.Server.HttpResponseException(404, "Not here");
            BelnoRen.Server.HttpResponseException copy;
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, original);
                // The stream is rewound before it is read back.
                stream.Position = 0;
                copy = (BelnoRen.Server.HttpResponseException)formatter.Deserialize(stream);
            }

            Assert.Equal(original.HResult, copy.HResult);
            Assert.Equal(original.Message, copy.Message);
            Assert.Equal(original.HelpLink, copy.HelpLink);
            Assert.Equal(original.InstanceGuid, copy.InstanceGuid);
            Assert.Equal(404, copy.ErrorNumber);
            Assert.Equal("Not here", copy.Description);
        }

        #endregion

        #region thread context

        [Fact]
        public void ThreadContextScopesNestAndRestoreTheGlobalValues()
        {
            // Clears any values left by earlier code, so the test starts from an empty context.
            ExceptionContext.Clear();
            ExceptionContext.SetGlobal(ExceptionField.Client, "desktop");
            try
            {
                // Add returns a scope that takes further Adds; disposing it removes both Method
                // and Username.
                using (ExceptionContext.Add(ExceptionField.Method, "GetAppContexts").Add(ExceptionField.Username, "ann"))
                {
                    // A nested Add of the same field hides the outer value until its scope ends.
                    using (ExceptionContext.Add(ExceptionField.Username, "bob"))
                    {
                        Assert.Equal("bob", ExceptionContext.ToDictionary()["Username"]);
                        Assert.Equal("GetAppContexts", ExceptionContext.ToDictionary()["Method"]);
                    }
                    Assert.Equal("ann", ExceptionContext.ToDictionary()["Username"]);
                    // ToDictionary matches keys without case, so "client" finds the value set for
                    // ExceptionField.Client.
                    Assert.Equal("desktop", ExceptionContext.ToDictionary()["client"]);
                }
                // The Hashtable copy is case sensitive, so finding "Client" there shows the stored
                // spelling of the key.
                IDictionary after = new Hashtable((IDictionary)ExceptionContext.ToDictionary());
                Assert.False(after.Contains("Method"));
                Assert.Equal("desktop", after["Client"]);
            }
            finally
            {
                // The global value and the thread values are both reset, because either could
                // outlast this test.
                ExceptionContext.SetGlobal(ExceptionField.Client, null);
                ExceptionContext.Clear();
            }
        }

        #endregion
    }
}
