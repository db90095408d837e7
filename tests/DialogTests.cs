using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iCurrency_Desktop.LimitedSecurityWebServices;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class DialogTests
    {
        public DialogTests()
        {
            App.Start();
        }

        static ESwID Listed(string id)
        {
            return Program.Services.GetExtendedSubscriptions(Program.Settings.AppID, Program.Settings.MyPushID).Single(s => s.ID == id);
        }

        static ESwID Create(string from, string to, int hours)
        {
            Program.Services.NewExtendedSubscription(Program.Settings.AppID, Program.Settings.MyPushID, from, to, hours, 3.25, 1, 1, 2, 0, 0, 0, "1");
            return Program.Services.GetExtendedSubscriptions(Program.Settings.AppID, Program.Settings.MyPushID).Last();
        }

        [Fact]
        public void AddSavesANewSubscriptionWithLimitsInOrder()
        {
            var form = new AddSubscriptionForm(null);
            App.Type(form, "percentTextBox", "2.5");
            App.Type(form, "highTextBox", "0.5");
            App.Type(form, "lowTextBox", "2.0");
            form.Show();
            var percentBox = (TextBox)App.Field(form, "percentTextBox");
            percentBox.Visible = true;
            percentBox.Focus();
            percentBox.Text = "9";
            App.Call(form, "textBox_KeyPress", percentBox, new KeyPressEventArgs((char)27));
            App.Call(form, "saveButton_Click", null, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            ESwID saved = Program.Services.GetExtendedSubscriptions(Program.Settings.AppID, Program.Settings.MyPushID).Last();
            Assert.Equal(new[] { "USD", "EUR", "2.5", "24", "0.5", "2" }, new[] { saved.from, saved.to, saved.target, saved.hours, saved.vMin, saved.vMax });
        }

        [Fact]
        public void EditSavesTheChangedSubscription()
        {
            ESwID subscription = Create("EUR", "GBP", 48);
            var form = new AddSubscriptionForm(subscription);
            App.Type(form, "percentTextBox", "0.75");
            App.Call(form, "swapButton_Click", null, EventArgs.Empty);
            App.Call(form, "highLowNotificationsSlider_Click", null, EventArgs.Empty);
            App.Call(form, "saveButton_Click", null, EventArgs.Empty);

            Assert.Equal(DialogResult.OK, form.DialogResult);
            ESwID saved = Listed(subscription.ID);
            Assert.Equal(new[] { "GBP", "EUR", "0.75", "48", "true" }, new[] { saved.from, saved.to, saved.target, saved.hours, saved.isValuePushable });
        }

        [Fact]
        public void ErrorAnswerIsShownAndTheDialogStays()
        {
            ESwID subscription = Create("EUR", "GBP", 48);
            subscription.hours = "47";
            var form = new AddSubscriptionForm(subscription);
            var shown = App.ClosingMessageBoxes(() => App.Call(form, "saveButton_Click", null, EventArgs.Empty));

            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.Contains(shown, text => text.StartsWith("Error"));
            Assert.Null(form.editedSubscription);
        }

        [Fact]
        public void HoursAreCappedAndUnreadableTextIsIgnored()
        {
            var form = new AddSubscriptionForm(Create("EUR", "CHF", 12));
            var shown = App.ClosingMessageBoxes(() =>
            {
                ((NumericUpDown)App.Field(form, "hoursNumericUpDown")).Value = 30;
                App.Call(form, "hoursNumericUpDown_KeyPress", null, new KeyPressEventArgs('\r'));
            });
            App.Type(form, "percentTextBox", "1..5");

            Assert.Equal(24, App.Field(form, "hours"));
            Assert.Contains(shown, text => text.Contains("24"));
            Assert.Equal(3.25, App.Field(form, "percent"));
        }

        [Fact]
        public void CurrencySearchFiltersAndKeepsAMatchingSelection()
        {
            var form = new SelectCurrencyForm(Program.Subscriptions.CurrencyDataForCode("EUR"));
            var search = (TextBox)App.Field(form, "searchTextBox");

            search.Text = "e";
            Assert.Equal("EUR", form.SelectedCurrency.code);
            var list = (Bitmap)App.Field(form, "listRender");
            search.Text = "pound";
            Assert.Equal("GBP", form.SelectedCurrency.code);
            Assert.Throws<ArgumentException>(() => list.Width);
            search.Text = "zzz";
            Assert.Null(form.SelectedCurrency);
        }

        [Fact]
        public void TypeAheadPicksTheFirstCodeAndEnterChoosesIt()
        {
            var form = new SelectCurrencyForm(Program.Subscriptions.CurrencyDataForCode("EUR"));
            App.Call(form, "SelectCurrencyForm_KeyPress", null, new KeyPressEventArgs('c'));
            Assert.Equal("CHF", form.SelectedCurrency.code);
            App.Call(form, "SelectCurrencyForm_KeyPress", null, new KeyPressEventArgs('\r'));
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void CalculatorConvertsBothWays()
        {
            var form = new CalculatorForm(new ESwID { from = "EUR", to = "USD", rate = "1.5" });
            var first = (TextBox)App.Field(form, "firstAmountTextBox");
            var second = (TextBox)App.Field(form, "secondAmountTextBox");
            Assert.Equal("1.5", second.Text);
            form.Show();

            first.Focus();
            first.Text = "2";
            Assert.Equal("3", second.Text);
            second.Focus();
            second.Text = "4.5";
            Assert.Equal("3", first.Text);
            second.Text = "";
            Assert.Equal("3", first.Text);
            form.Close();
        }

        [Fact]
        public void ChartSettingsSaveToFileAndCancelReverts()
        {
            bool before = ConfigureChartForm.chartSettings.showMinMaxLines;
            var form = new ConfigureChartForm();
            form.Show();
            App.Call(form, "showMinMaxSlider_Click", null, EventArgs.Empty);
            App.Type(form, "proxTextBox", "2.5");
            App.Call(form, "saveButton_Click", null, EventArgs.Empty);

            ConfigureChartForm.chartSettings = null;
            ConfigureChartForm.loadChartSettingsFromFile();
            Assert.Equal(!before, ConfigureChartForm.chartSettings.showMinMaxLines);
            Assert.Equal(2.5, ConfigureChartForm.chartSettings.proximity);

            form = new ConfigureChartForm();
            form.Show();
            ((TextBox)App.Field(form, "proxTextBox")).Text = "7";
            App.Call(form, "textBox_KeyPress", null, new KeyPressEventArgs((char)27));
            App.Call(form, "saveButton_Click", null, EventArgs.Empty);
            Assert.Equal(2.5, ConfigureChartForm.chartSettings.proximity);

            form = new ConfigureChartForm();
            form.Show();
            App.Call(form, "showMinMaxSlider_Click", null, EventArgs.Empty);
            ((RadioButton)App.Field(form, "displayAutoNoWarningButton")).Checked = true;
            form.Close();
            Assert.Equal(!before, ConfigureChartForm.chartSettings.showMinMaxLines);
            Assert.Equal(ChartSettings.ChartDisplayOptions.Default, ConfigureChartForm.chartSettings.displayOptions);
        }

        [Fact]
        public void ButtonWidensForLongText()
        {
            Assert.Equal(Properties.Resources.BlankButton.Width, ButtonMaker.makeButton("OK").Width);
            Assert.True(ButtonMaker.makeButton("A much longer button caption").Width > Properties.Resources.BlankButton.Width);
        }
    }
}
