using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iCurrency_Desktop;
using iCurrency_Desktop.Communications;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.Settings;
using iCurrency_Desktop.Subscriptions;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iCurrency_Desktop.Tests
{
    /// <summary>
    /// Joins the program's parts as Program.Main does, against the service stand-in that the test
    /// command starts, and reaches the forms' private members.
    /// </summary>
    static class App
    {
        public static void Start(bool firstStart = false)
        {
            if (firstStart)
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\GarreZa", false);
            Set("Services", new GarreZaServices());
            Set("Communications", new CommunicationsManager());
            Set("Settings", new SettingsManager());
            Set("Subscriptions", new SubscriptionManager());
            Program.Settings.LoadSettings();
            Program.Subscriptions.LoadAllCurrencies();
            ConfigureChartForm.loadChartSettingsFromFile();
        }

        static void Set(string property, object value)
        {
            typeof(Program).GetProperty(property).SetValue(null, value);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Enters text into one of a form's text boxes and confirms it with Enter.
        /// </summary>
        public static void Type(Form form, string textBox, string text, string handler = "textBox_KeyPress")
        {
            Control box = (Control)Field(form, textBox);
            box.Text = text;
            Call(form, handler, box, new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// Runs action, closing each message box it shows; answers their texts.
        /// </summary>
        public static List<string> ClosingMessageBoxes(Action action)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(text == null ? box.Text : (string)text.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return texts;
        }
    }
}
