using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using iCurrency_Desktop.LimitedSecurityWebServices;
using Microsoft.Win32;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class MainFormTests
    {
        static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
            Assert.True(done());
        }

        [Fact]
        public void ShowsSubscriptionsChartsTheSelectedOneAndTheAlerts()
        {
            App.Start();
            Program.Services.NewExtendedSubscription(Program.Settings.AppID, Program.Settings.MyPushID, "EUR", "JPY", 48, 0.0001, 1, 150, 170, 1, 0, 0, "1");
            ConfigureChartForm.chartSettings = new ChartSettings(true, true, true, true, ChartSettings.ChartDisplayOptions.Default, 0.1);
            var form = new MainForm();
            form.Show();
            Program.Subscriptions.LoadSubscriptions();
            Program.Subscriptions.GetAlerts();

            var panel = (Panel)App.Field(form, "subscriptionsPanel");
            PumpUntil(() => panel.AutoScrollMinSize.Height > 0);
            App.Call(form, "subscriptionsPanel_MouseClick", panel, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(Program.Subscriptions.MySubscriptions[0], App.Field(form, "selectedSubscription"));
            PumpUntil(() => App.Field(form, "chartData") != null);

            var chart = (Panel)App.Field(form, "chartPanel");
            using (var bitmap = new Bitmap(chart.Width, chart.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                App.Call(form, "chartPanel_Paint", chart, new PaintEventArgs(g, chart.ClientRectangle));
                App.Call(form, "subscriptionsPanel_Paint", panel, new PaintEventArgs(g, panel.ClientRectangle));
            }
            var alert = (PictureBox)App.Field(form, "alertPictureBox");
            Assert.True(alert.Visible);
            Assert.Contains("/alerts/", (string)alert.Tag);
            Assert.Equal("Ready", ((Label)App.Field(form, "statusLabel")).Text);

            form.Height = 420;
            form.Close();
            Assert.Equal(form.Height.ToString(), Registry.CurrentUser.OpenSubKey(@"Software\GarreZa\iCurrency Desktop 1.0").GetValue("WindowHeight"));
        }
    }
}
