using System;
using System.ComponentModel;
using Metadata;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>The start validates StartupLauncher's licence; with no licence it is refused, and the refusal is shown.</summary>
        [Fact]
        public void StartupLauncherLicenceIsRefused()
        {
            Type launcher = Type.GetTypeFromHandle(MetadataResolver.GetTypeHandleFromToken(33554478));
            Assert.Equal("App.Launcher.StartupLauncher", launcher.FullName);
            int shown = Harness.RefusalsShown;
            Exception refusal = Harness.RunOnUiThread(() => LicenseManager.Validate(launcher), 30000);
            Assert.IsType<LicenseException>(refusal);
            Assert.Equal(shown + 1, Harness.RefusalsShown);
        }
    }
}
