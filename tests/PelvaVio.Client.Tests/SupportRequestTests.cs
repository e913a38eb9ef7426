using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Ionic.Zip;
using PelvaVio.Client.Common.Interfaces;
using StandIn.Vault;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 021's SupportRequest, as the program's support dialog gets it (RequestSupportDetailsEventArgs.Publish),
    /// zips the attached logs with a summary and posts them to SupportRequests/default.aspx beside the
    /// WebServicesUrl of the application's configuration (ConfigurationManager.AppSettings), where the
    /// stand-in vault server listens.
    /// </summary>
    [Collection("Services")]
    public class SupportRequestTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.LocalFileSystem | ServiceLocation.ClientInstance);

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void SupportRequestZipsTheLogsAndPostsThemToTheUrlInTheSettings()
        {
            string log = Path.Combine(_client.Home, "client.log");
            File.WriteAllText(log, "ERROR upload of return.pdf failed");
            // In the test run's AppDomain Mono's System.Web takes over the configuration system once
            // the SOAP proxy is built (the test assembly's .config no longer shows, and AppSettings
            // becomes writable), so the setting is put there at run time.
            ConfigurationManager.AppSettings["WebServicesUrl"] = _client.Server.WebServicesUrl;
            try
            {
                using (ISupportRequest request = RequestSupportDetailsEventArgs.Publish())
                {
                    request.Description = "Uploads fail";
                    request.AttachFile(log);
                    request.Send((sender, e) => { });
                }
            }
            finally
            {
                ConfigurationManager.AppSettings.Remove("WebServicesUrl");
            }

            ReceivedSupportRequest received = _client.Server.SupportRequests.Single();
            Assert.Equal(SignedInClient.User, received.Email);
            using (ZipFile zip = ZipFile.Read(new MemoryStream(received.Zip)))
            {
                Assert.Equal(new[] { "Summary.xml", "client.log" }, zip.Entries.Select(e => e.FileName).OrderBy(n => n, StringComparer.Ordinal));
                var log2 = new MemoryStream();
                zip["client.log"].Extract(log2);
                Assert.Equal(File.ReadAllBytes(log), log2.ToArray());
                var summary = new MemoryStream();
                zip["Summary.xml"].Extract(summary);
                Assert.Contains("Uploads fail", System.Text.Encoding.UTF8.GetString(summary.ToArray()));
            }
        }
    }
}
