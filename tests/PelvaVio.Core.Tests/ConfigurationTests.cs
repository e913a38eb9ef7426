/*
 * Tests the configuration manager in three parts: application settings read in layers (transient
 * values over a mapped file over App.config), typed reads that fall back to a default, and user
 * settings stored as items, nested containers and encrypted items. Each test works under its own
 * fresh user path, and Dispose deletes that whole tree afterwards. The typed-read test needs the
 * service loader to reach IConfigurationManagerEx and unloads it when done. The other tests call
 * ConfigManager.Instance directly.
 */
using System;
using System.IO;
using System.Linq;
using PelvaVio.Core.Configuration;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// Application settings come from the test host's App.config (065's configuration manager);
    /// user settings go to the user's registry key (Mono emulates HKCU under ~/.mono/registry),
    /// here under the key that App.config names, in a folder of their own per test.
    /// </summary>
    [Collection("Services")]
    public class ConfigurationTests : IDisposable
    {
        private readonly IConfigurationManager _config = ConfigManager.Instance;
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own "Run" plus
        /// 32 hex digits (format "N"), and user settings from other tests cannot collide.
        /// </summary>
        private readonly string _path = "Run" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // Removes the test's whole container, including nested containers such as Grid, even
            // when an assertion failed.
            _config.DeleteUserContainer(_path);
        }

        [Fact]
        public void AppSettingsAreReadFromTheApplicationConfigurationFile()
        {
            Assert.Equal("Hello from App.config", _config.GetAppProperty("CoreTests.Greeting"));
            // A key that no layer defines reads as null rather than throwing.
            Assert.Null(_config.GetAppProperty("CoreTests.NotConfigured"));
        }

        [Fact]
        public void TransientValuesWinOverAMappedFileWhichWinsOverTheApplicationFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "CoreTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string mapped = Path.Combine(folder, "mapped.config");
                File.WriteAllText(mapped,
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                    "<add key=\"CoreTests.Layered\" value=\"mapped\" /><add key=\"CoreTests.OnlyMapped\" value=\"here\" />" +
                    "</appSettings></configuration>");

                // Before any mapping, the key resolves from App.config alone.
                Assert.Equal("app", _config.GetAppProperty("CoreTests.Layered"));
                // From here the mapped file is checked first, and keys it lacks, such as
                // CoreTests.Greeting, still fall through to App.config.
                _config.SetMappedConfigurationFile(mapped);
                Assert.Equal("mapped", _config.GetAppProperty("CoreTests.Layered"));
                Assert.Equal("here", _config.GetAppProperty("CoreTests.OnlyMapped"));
                Assert.Equal("Hello from App.config", _config.GetAppProperty("CoreTests.Greeting"));

                // A transient value overrides both the mapped file and App.config for this key.
                _config.SetTransientAppProperty("CoreTests.Layered", "transient");
                Assert.Equal("transient", _config.GetAppProperty("CoreTests.Layered"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TypedAppSettingsFallBackToTheDefaultWhenMissingEmptyOrUnreadable()
        {
            try
            {
                // Registers the services so that ServiceManager can hand out
                // IConfigurationManagerEx. The Unload in finally keeps that registration from
                // reaching later tests in the "Services" collection.
                Loader.Instance.Load(ServiceLocation.Client, ServiceConfiguration.Test);
                IConfigurationManagerEx config = ServiceManager.Get<IConfigurationManagerEx>();

                // The default is returned only when the stored text is missing, empty or does not
                // parse as the default's type. A readable number wins over the default 7,
                // unreadable text gives 7, and an empty value gives "fallback".
                Assert.Equal(42, config.GetAppProperty("CoreTests.Number", 7));
                Assert.Equal(7, config.GetAppProperty("CoreTests.NotANumber", 7));
                Assert.True(config.GetAppProperty("CoreTests.NotConfigured", true));
                Assert.Equal("fallback", config.GetAppProperty("CoreTests.Empty", "fallback"));
            }
            finally
            {
                Loader.Instance.Unload();
            }
        }

        [Fact]
        public void UserSettingsAreSavedAndReadBack()
        {
            _config.SetUserProperty(_path, new PropertyItem("Greeting", "hi"));
            // A single path joined with '/' selects the same item as the two-argument form.
            Assert.Equal("hi", _config.GetUserProperty(_path + "/Greeting").Value);
            Assert.Equal("hi", _config.GetUserProperty(_path, "Greeting").Value);

            _config.DeleteUserItem(_path, "Greeting");
            // Once deleted, the item reads as null, not as an empty item.
            Assert.Null(_config.GetUserProperty(_path, "Greeting"));
        }

        [Fact]
        public void AContainerIsSavedAsATreeAndReadBackWithItsChildren()
        {
            var columns = new PropertyContainer("Columns", new IPropertyItem[] { new PropertyItem("Width", "120") }, new IPropertyContainer[0]);
            var grid = new PropertyContainer("Grid", new IPropertyItem[] { new PropertyItem("Sort", "Name"), new PropertyItem("Rows", null) }, new IPropertyContainer[] { columns });

            // Writes Grid as a subcontainer of the test path, with Columns nested one level below
            // it.
            _config.SetUserProperties(_path, grid);

            IPropertyContainer read = _config.GetUserProperties(_path + "/Grid");
            Assert.Equal("Grid", read.Name);
            // Asks for "sort" in lower case, so item lookup ignores case.
            Assert.Equal("Name", read.GetItem("sort"));
            // A null value is stored as an empty string.
            Assert.Equal("", read.GetItem("Rows"));
            IPropertyContainer child = read.Children.Single();
            // Registry names ignore case (Mono's registry gives them back in lower case).
            Assert.Equal("Columns", child.Name, ignoreCase: true);
            Assert.True(child.TryGetItem("Width", out string width));
            Assert.Equal("120", width);

            _config.DeleteUserContainer(_path + "/Grid");
            // Reading a deleted container yields a container with no items, not null.
            Assert.Empty(_config.GetUserProperties(_path + "/Grid").Items);
        }

        [Fact]
        public void SecureUserSettingsAreStoredEncryptedAndReadBackDecrypted()
        {
            _config.SetSecureUserProperty(_path, new PropertyItem("Password", "s3cret"));

            // The plain getter returns the stored text as written by the secure setter, so it must
            // neither equal nor contain the plain value.
            string stored = _config.GetUserProperty(_path, "Password").Value;
            Assert.NotEqual("s3cret", stored);
            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret", _config.GetSecureUserProperty(_path, "Password").Value);
        }

        [Fact]
        public void ASecureSettingThatIsMissingOrCannotBeDecryptedReadsAsNull()
        {
            Assert.Null(_config.GetSecureUserProperty(_path, "Password"));

            // Stores unencrypted bytes under the secure name; decryption fails and the secure
            // getter reports null instead of throwing.
            _config.SetUserProperty(_path, new PropertyItem("Password", Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 })));
            Assert.Null(_config.GetSecureUserProperty(_path, "Password"));
        }
    }
}
