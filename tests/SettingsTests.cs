using System.IO;
using Microsoft.Win32;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void FirstStartRegistersAndWritesTheSettings()
        {
            App.Start(firstStart: true);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\GarreZa\iCurrency Desktop 1.0"))
            {
                Assert.Equal(Program.Settings.MyPushID, key.GetValue("MyPushID"));
                Assert.StartsWith("D10:", Program.Settings.MyPushID);
                Assert.Equal("350", key.GetValue("WindowHeight"));
            }
            Assert.True(File.Exists(Path.Combine(Program.Settings.ApplicationDirectory, "ChartSettings.xml")));
            Assert.Contains("PUSH ID ALREADY EXISTS", Program.Services.AddExtendedSubscriptionID(Program.Settings.AppID, Program.Settings.MyPushID));
        }

        [Fact]
        public void FirstStartWithoutTheServiceShowsWhyAndStops()
        {
            App.Start(firstStart: true);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\GarreZa");
            Program.Services.Url = "http://localhost:1/GarreZaServices.asmx";
            var shown = App.ClosingMessageBoxes(() => Assert.ThrowsAny<System.Exception>(() => Program.Settings.LoadSettings()));
            // Application.Exit posted a quit message; take it, so later dialogs run their loops
            System.Windows.Forms.Application.DoEvents();
            Assert.Contains(shown, text => text.StartsWith("Impossible to connect"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\GarreZa\iCurrency Desktop 1.0").GetValue("MyPushID"));
        }

        [Fact]
        public void UpdatesAreDownloadedAndTheirFlagsLoaded()
        {
            App.Start(firstStart: true);
            Assert.Equal(64, Program.Settings.MyVersionNumber);
            string gbp = Path.Combine(Program.Settings.ApplicationDirectory, "GBP.png");
            File.Delete(gbp);
            Program.Settings.CheckForUpdates();

            Assert.True(File.Exists(gbp));
            Assert.Equal(65, Program.Settings.MyVersionNumber);
            Assert.Equal("65", Registry.CurrentUser.OpenSubKey(@"Software\GarreZa\iCurrency Desktop 1.0").GetValue("MyVersionNumber"));
            Assert.Equal(System.Drawing.Color.FromArgb(192, 32, 42), Program.Settings.LoadFlag("GBP").GetPixel(1, 1));
            Assert.NotEqual(Program.Settings.LoadFlag("CHF").GetPixel(1, 1), Program.Settings.LoadFlag("USD").GetPixel(1, 1));
        }

        [Fact]
        public void UninstallForgetsThePushIdAndRemovesFilesAndSettings()
        {
            App.Start();
            string pushID = Program.Settings.MyPushID;
            Program.Settings.UninstallApplication();

            Assert.False(Directory.Exists(Program.Settings.ApplicationDirectory));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\GarreZa"));
            int id;
            Assert.True(int.TryParse(Program.Services.AddExtendedSubscriptionID(Program.Settings.AppID, pushID), out id));
        }
    }
}
