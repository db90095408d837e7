using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using iCurrency_Desktop.LimitedSecurityWebServices;
using iCurrency_Desktop.Subscriptions;

namespace iCurrency_Desktop
{
    /// <summary>
    /// The main window: the subscriptions with their rates, the buttons that open the dialogs,
    /// the chart of the selected subscription, the communication status and the latest alert.
    /// </summary>
    public class MainForm : Form
    {
        private IContainer components;
        private Panel topBarPanel;
        private Label statusLabel;
        private FlowLayoutPanel buttonsPanel;
        private FlickerFreePanel subscriptionsPanel;
        private FlickerFreePanel chartPanel;
        private PictureBox alertPictureBox;

        private ESwID selectedSubscription;
        private List<float> chartData;

        /// <summary>
        /// Updates from background threads that came before the window had a handle.
        /// </summary>
        private readonly List<MethodInvoker> pendingUpdates = new List<MethodInvoker>();

        private float rowHeight = 40f * Program.Settings.ZoomFactor;

        public MainForm()
        {
            InitializeComponent();

            AddButton("Add", (s, e) => EditSubscription(null));
            AddButton("Edit", (s, e) => { if (selectedSubscription != null) EditSubscription(selectedSubscription); });
            AddButton("Calculator", (s, e) => { if (selectedSubscription != null) using (var calculator = new CalculatorForm(selectedSubscription)) calculator.ShowDialog(this); });
            AddButton("Chart Settings", (s, e) => { new ConfigureChartForm().ShowDialog(this); chartPanel.Invalidate(); });
            AddButton("Help", (s, e) => OpenLink(Program.Settings.HelpURL));
            AddButton("Contact", (s, e) => OpenLink(Program.Settings.InfoURL));

            Height = Program.Settings.WindowHeight;
            UpdateSubscriptionList();

            Program.Communications.CommunicationsStatusChanged += Communications_CommunicationsStatusChanged;
            Program.Subscriptions.SubscriptionsLoaded += Subscriptions_SubscriptionsLoaded;
            Program.Subscriptions.AlertImageReceived += Subscriptions_AlertImageReceived;
            // The start-up thread may have fetched the alerts before this window listened
            if (Program.Subscriptions.LatestAlert != null)
                Subscriptions_AlertImageReceived(this, Program.Subscriptions.LatestAlert);
        }

        private void AddButton(string text, EventHandler click)
        {
            Image image = ButtonMaker.makeButton(text);
            PictureBox button = new PictureBox();
            button.Name = text;
            button.Image = image;
            button.SizeMode = PictureBoxSizeMode.StretchImage;
            button.Size = new Size((int)(image.Width * Program.Settings.ZoomFactor), (int)(image.Height * Program.Settings.ZoomFactor));
            button.Cursor = Cursors.Hand;
            button.Click += click;
            buttonsPanel.Controls.Add(button);
        }

        private void EditSubscription(ESwID subscription)
        {
            new AddSubscriptionForm(subscription).ShowDialog(this);
        }

        private void OpenLink(string url)
        {
            try
            {
                // Mono's shell execute does not find the desktop's handler for an address, so
                // off Windows the page goes to xdg-open
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Process.Start(url);
                else
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not open " + url + "\n\n" + e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs an update from a background thread on the window's thread, once the window exists.
        /// </summary>
        private void OnWindowThread(MethodInvoker update)
        {
            lock (pendingUpdates)
            {
                if (!IsHandleCreated)
                {
                    pendingUpdates.Add(update);
                    return;
                }
            }
            if (!IsDisposed)
                BeginInvoke(update);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            lock (pendingUpdates)
            {
                foreach (MethodInvoker update in pendingUpdates)
                    BeginInvoke(update);
                pendingUpdates.Clear();
            }
        }

        private void Communications_CommunicationsStatusChanged(object sender, EventArgs e)
        {
            OnWindowThread(() => statusLabel.Text = Program.Communications.Status.ToString());
        }

        private void Subscriptions_SubscriptionsLoaded(object sender, EventArgs e)
        {
            OnWindowThread(UpdateSubscriptionList);
        }

        private void Subscriptions_AlertImageReceived(object sender, AlertImageReceivedEventArgs e)
        {
            OnWindowThread(() =>
            {
                alertPictureBox.Image = e.Image;
                alertPictureBox.Tag = e.URL;
                alertPictureBox.Visible = true;
            });
        }

        /// <summary>
        /// Shows the reloaded subscriptions, keeping the selected one where its ID is still there.
        /// </summary>
        private void UpdateSubscriptionList()
        {
            List<ESwID> subscriptions = Program.Subscriptions.MySubscriptions;
            ESwID selected = selectedSubscription == null ? null : subscriptions.FirstOrDefault(s => s.ID == selectedSubscription.ID);
            subscriptionsPanel.AutoScrollMinSize = new Size(0, (int)(rowHeight * subscriptions.Count));
            subscriptionsPanel.Invalidate();
            SelectSubscription(selected);
        }

        private void SelectSubscription(ESwID subscription)
        {
            selectedSubscription = subscription;
            chartData = null;
            subscriptionsPanel.Invalidate();
            chartPanel.Invalidate();
            if (subscription == null)
                return;

            new Thread(() =>
            {
                int hours;
                if (!int.TryParse(subscription.hours, out hours))
                    hours = 24;
                float[] history = SubscriptionManager.Call(() => Program.Services.GetRateHistory(Program.Settings.AppID, subscription.from, subscription.to, hours));
                OnWindowThread(() =>
                {
                    if (subscription != selectedSubscription || history == null)
                        return;
                    chartData = history.ToList();
                    chartPanel.Invalidate();
                });
            }).Start();
        }

        private void subscriptionsPanel_MouseClick(object sender, MouseEventArgs e)
        {
            int index = (int)((e.Y - subscriptionsPanel.AutoScrollPosition.Y) / rowHeight);
            List<ESwID> subscriptions = Program.Subscriptions.MySubscriptions;
            if (index >= 0 && index < subscriptions.Count)
                SelectSubscription(subscriptions[index]);
        }

        private void subscriptionsPanel_Paint(object sender, PaintEventArgs e)
        {
            float zoom = Program.Settings.ZoomFactor;
            Graphics g = e.Graphics;
            g.DrawImage(Properties.Resources.background, 0, 0, subscriptionsPanel.Width, subscriptionsPanel.Height);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.TranslateTransform(0, subscriptionsPanel.AutoScrollPosition.Y);

            Font pairFont = new Font("Trebuchet MS", 15f * zoom);
            Font smallFont = new Font("Arial", 9f * zoom);
            Brush selectedBrush = new SolidBrush(Color.FromArgb(100, Color.White));
            Pen linePen = new Pen(Color.FromArgb(125, Color.White), 1f);

            float top = 0;
            foreach (ESwID subscription in Program.Subscriptions.MySubscriptions)
            {
                if (subscription == selectedSubscription)
                    g.FillRectangle(selectedBrush, 0, top, subscriptionsPanel.Width, rowHeight);

                g.DrawImage(Program.Settings.LoadFlag(subscription.from), 8 * zoom, top + 8 * zoom, 40 * zoom, 25 * zoom);
                g.DrawString(subscription.from + "/" + subscription.to, pairFont, Brushes.White, 56 * zoom, top + 8 * zoom, StringFormat.GenericTypographic);
                g.DrawString(subscription.rate, pairFont, Brushes.White, 190 * zoom, top + 8 * zoom, StringFormat.GenericTypographic);

                double rate, hourRate;
                if (Program.Settings.ShowPercent
                    && double.TryParse(subscription.rate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate)
                    && double.TryParse(subscription.hrate, NumberStyles.Float, CultureInfo.InvariantCulture, out hourRate) && hourRate != 0)
                {
                    double change = 100.0 * (rate - hourRate) / hourRate;
                    g.DrawString(change.ToString("+0.00'%';-0.00'%'", CultureInfo.InvariantCulture) + " in " + subscription.hours + " hrs", smallFont, change < 0 ? Brushes.OrangeRed : Brushes.LimeGreen, 300 * zoom, top + 6 * zoom, StringFormat.GenericTypographic);
                }
                if (Program.Settings.ShowLowHigh)
                    g.DrawString("L " + subscription.low + "  H " + subscription.top, smallFont, Brushes.White, 300 * zoom, top + 22 * zoom, StringFormat.GenericTypographic);

                top += rowHeight;
                g.DrawLine(linePen, 0, top - 1, subscriptionsPanel.Width, top - 1);
            }
        }

        private void chartPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Color.FromArgb(28, 63, 110));
            int margin = (int)(8 * Program.Settings.ZoomFactor);
            Rectangle area = new Rectangle(margin, margin, chartPanel.Width - 2 * margin, chartPanel.Height - 2 * margin);
            SubscriptionChart.Draw(e.Graphics, area, selectedSubscription, chartData, ConfigureChartForm.chartSettings, Program.Settings.ShowStatsPercent, Program.Settings.ZoomFactor);
        }

        private void alertPictureBox_Click(object sender, EventArgs e)
        {
            if (alertPictureBox.Tag != null)
                OpenLink((string)alertPictureBox.Tag);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Program.Communications.CommunicationsStatusChanged -= Communications_CommunicationsStatusChanged;
            Program.Subscriptions.SubscriptionsLoaded -= Subscriptions_SubscriptionsLoaded;
            Program.Subscriptions.AlertImageReceived -= Subscriptions_AlertImageReceived;

            Program.Settings.WindowHeight = Height;
            Program.Settings.SaveSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            float zoom = Program.Settings.ZoomFactor;
            components = new Container();
            topBarPanel = new Panel();
            statusLabel = new Label();
            buttonsPanel = new FlowLayoutPanel();
            subscriptionsPanel = new FlickerFreePanel(components);
            chartPanel = new FlickerFreePanel(components);
            alertPictureBox = new PictureBox();
            SuspendLayout();

            // topBarPanel
            topBarPanel.BackgroundImage = Properties.Resources.top;
            topBarPanel.BackgroundImageLayout = ImageLayout.Stretch;
            topBarPanel.Dock = DockStyle.Top;
            topBarPanel.Height = (int)(44 * zoom);
            topBarPanel.Controls.Add(statusLabel);

            // statusLabel
            statusLabel.BackColor = Color.Transparent;
            statusLabel.ForeColor = Color.White;
            statusLabel.Font = new Font("Trebuchet MS", 13f * zoom);
            statusLabel.Dock = DockStyle.Right;
            statusLabel.Width = (int)(100 * zoom);
            statusLabel.TextAlign = ContentAlignment.MiddleRight;
            statusLabel.Text = Program.Communications.Status.ToString();

            // buttonsPanel
            buttonsPanel.BackColor = Color.FromArgb(28, 63, 110);
            buttonsPanel.Dock = DockStyle.Top;
            buttonsPanel.AutoSize = true;
            buttonsPanel.Padding = new Padding((int)(4 * zoom));

            // subscriptionsPanel
            subscriptionsPanel.Dock = DockStyle.Fill;
            subscriptionsPanel.AutoScroll = true;
            subscriptionsPanel.Paint += subscriptionsPanel_Paint;
            subscriptionsPanel.MouseClick += subscriptionsPanel_MouseClick;
            subscriptionsPanel.Scroll += (s, e) => subscriptionsPanel.Invalidate();

            // chartPanel
            chartPanel.Dock = DockStyle.Bottom;
            chartPanel.Height = (int)(200 * zoom);
            chartPanel.Paint += chartPanel_Paint;
            chartPanel.Resize += (s, e) => chartPanel.Invalidate();

            // alertPictureBox
            alertPictureBox.BackColor = Color.FromArgb(28, 63, 110);
            alertPictureBox.Dock = DockStyle.Bottom;
            alertPictureBox.Height = (int)(60 * zoom);
            alertPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            alertPictureBox.Cursor = Cursors.Hand;
            alertPictureBox.Visible = false;
            alertPictureBox.Click += alertPictureBox_Click;

            // MainForm: the fill panel is added first, so it takes what the docked bars leave
            Controls.Add(subscriptionsPanel);
            Controls.Add(chartPanel);
            Controls.Add(alertPictureBox);
            Controls.Add(buttonsPanel);
            Controls.Add(topBarPanel);
            ClientSize = new Size((int)(440 * zoom), (int)(470 * zoom));
            MinimumSize = new Size(0, (int)(300 * zoom));
            Icon = Properties.Resources.iCurrency_Desktop_Icon;
            Name = "MainForm";
            Text = Application.ProductName;
            FormClosing += MainForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
