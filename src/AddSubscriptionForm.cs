/*
 * Lets the user create or edit a subscription for a currency pair: the From and To currencies, a
 * percentage-change target over an hour window, a high/low value band, and two notification
 * switches, which are then sent to the web service. All edited state lives in the form's fields.
 * The constructor fills them from the first two shared currencies or from the passed subscription,
 * and UpdateStatus paints every label and value into one bitmap that serves as the panel's
 * background. Editing is hover-driven: MouseMove reveals an editor over a painted value, Enter
 * commits it through the KeyPress handlers, Escape restores it, and leaving focus commits through
 * lockValuesOnLeave. Save commits any focused editor, calls NewExtendedSubscription or
 * EditIncreasedSubscription, converts the reply, and closes the dialog with OK and
 * editedSubscription set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using iCurrency_Desktop.LimitedSecurityWebServices;
using System.Net;
using System.Globalization;
using System.Media;

namespace iCurrency_Desktop
{
    public partial class AddSubscriptionForm : Form
    {
        /// <summary>
        /// Percentage threshold shown after "Show changes bigger than". It is set from
        /// percentTextBox on Enter and sent as the target on save.
        /// </summary>
        double percent = 1.0;
        /// <summary>
        /// Hour window. A value committed from the spinner is capped at maxHours(), while a value
        /// parsed in the constructor is taken as it stands.
        /// </summary>
        int hours = 24;
        /// <summary>
        /// The From currency. Its code is sent on save and its hours string feeds maxHours(); swap
        /// and the picker replace it.
        /// </summary>
        CDS firstCurrency;
        CDS secondCurrency;
        /// <summary>
        /// Null means a new subscription is being created. Otherwise its original from, to, hours
        /// and target identify the record the service should edit.
        /// </summary>
        ESwID selectedSubscription;
        /// <summary>
        /// Upper and lower limits of the value band. The user may enter them in either order,
        /// because saveButton_Click swaps them so the smaller is sent as vMin.
        /// </summary>
        double maxValue;
        double minValue;
        /// <summary>
        /// These defaults apply to a new subscription, with percent alerts on and value alerts off.
        /// In edit mode the constructor overwrites them from the subscription.
        /// </summary>
        bool percentNotifications = true;
        bool highLowNotifications = false;
        /// <summary>
        /// Off-screen canvas for the whole panel, created once at the panel's zoomed size and
        /// assigned as its BackgroundImage. UpdateStatus redraws onto it in place.
        /// </summary>
        Bitmap render;
        /// <summary>
        /// The background resource scaled by ZoomFactor. It is built on the first UpdateStatus and
        /// reused afterwards.
        /// </summary>
        Bitmap resizedBackground;
        
        /// <summary>
        /// Stays null unless a save succeeds. The caller reads it after ShowDialog returns OK.
        /// </summary>
        public ESwID editedSubscription=null;

        public AddSubscriptionForm(ESwID selectedSubscription)
        {
            InitializeComponent();
            
            
            // AdjustSizes has to run before render is created, because render takes the panel's
            // size after zoom scaling.
            AdjustSizes();
            render = new Bitmap(editSubscriptionPanel.Width , editSubscriptionPanel.Height , PixelFormat.Format32bppArgb);
            editSubscriptionPanel.BackgroundImage = render;
            this.selectedSubscription = selectedSubscription;


            if (selectedSubscription == null)
            {
                // The lock is held only while the first two entries of AllCurrencies are read.
                lock (Program.Subscriptions.CurrenciesLock)
                {
                    firstCurrency = Program.Subscriptions.AllCurrencies[0];
                    secondCurrency = Program.Subscriptions.AllCurrencies[1];
                }
                Program.Subscriptions.getDefaultMinMaxValues(firstCurrency, secondCurrency, out minValue, out maxValue);
            }
            else
            {
                firstCurrency = Program.Subscriptions.CurrencyDataForCode(selectedSubscription.from);
                secondCurrency = Program.Subscriptions.CurrencyDataForCode(selectedSubscription.to);
                // Each field is parsed in its own try, so a malformed value keeps that field's
                // default (1.0, 24 or true) without stopping the other reads.
                try
                {
                    // The invariant culture makes "1.5" parse the same under every system locale.
                    percent = double.Parse(selectedSubscription.target, CultureInfo.InvariantCulture);
                }
                catch { }
                try
                {
                    hours = int.Parse(selectedSubscription.hours);
                }
                catch { }
                try
                {
                    // Any value other than "0" counts as on. That includes null, because comparing
                    // null with "0" does not throw.
                    percentNotifications = selectedSubscription.push != "0";
                }
                catch { }

                // In edit mode the limits come from the subscription overload of
                // getDefaultMinMaxValues rather than from the pair defaults.
                Program.Subscriptions.getDefaultMinMaxValues(selectedSubscription, out minValue, out maxValue, false);
                // TryParse accepts "True" or "false" in any letter case. On anything else, such as
                // "1", it leaves highLowNotifications false.
                bool.TryParse(selectedSubscription.isValuePushable, out highLowNotifications);

            }
            // The designer starts both sliders on SliderOn, so here the images are brought into
            // line with the loaded state.
            notificationsSlider.Image = percentNotifications ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
            highLowNotificationsSlider.Image = highLowNotifications ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

            // First paint of the panel, once every field is set.
            UpdateStatus();
        }

        /// <summary>
        /// Returns the smaller of the two currencies' hours limits. For example, 48 and 24 give 24.
        /// int.Parse throws if either string is not a whole number.
        /// </summary>
        int maxHours()
        {
            int val1 = int.Parse(firstCurrency.hours, CultureInfo.InvariantCulture);
            int val2 = int.Parse(secondCurrency.hours, CultureInfo.InvariantCulture);
            return Math.Min(val1, val2);
        }

        /// <summary>
        /// Scales every control from its design position and size by ZoomFactor. For example, a
        /// zoom of 1.5 gives a 66-pixel top bar and a 480 by 705 panel.
        /// </summary>
        private void AdjustSizes()
        {
            this.SuspendLayout();
            topBarPanel.Height = (int)(44f * Program.Settings.ZoomFactor);
            editSubscriptionPanel.Width = (int)(320f * Program.Settings.ZoomFactor);
            editSubscriptionPanel.Height = (int)(470f * Program.Settings.ZoomFactor);
            editSubscriptionPanel.Top = topBarPanel.Height;

            cancelButton.Width = (int)(cancelButton.BackgroundImage.Width * Program.Settings.ZoomFactor);
            cancelButton.Height = (int)(cancelButton.BackgroundImage.Height * Program.Settings.ZoomFactor);
            cancelButton.Left = (int)(5f * Program.Settings.ZoomFactor);
            cancelButton.Top = (int)(7f * Program.Settings.ZoomFactor);

            saveButton.Width = (int)(saveButton.BackgroundImage.Width * Program.Settings.ZoomFactor);
            saveButton.Height = (int)(saveButton.BackgroundImage.Height * Program.Settings.ZoomFactor);
            // Right-aligns Save with a 5-unit margin. At zoom 1 with a 49-pixel image, it lands at
            // 320 - 49 - 5 = 266.
            saveButton.Left = (int)(editSubscriptionPanel.Width - saveButton.Width - 5f *Program.Settings.ZoomFactor);
            saveButton.Top = (int)(7f * Program.Settings.ZoomFactor);

            changeFromCurrencyButton.Width = (int)(50f * Program.Settings.ZoomFactor);
            changeFromCurrencyButton.Height = (int)(25f * Program.Settings.ZoomFactor);
            changeFromCurrencyButton.Left = (int)(120f * Program.Settings.ZoomFactor);
            changeFromCurrencyButton.Top = (int)(50f * Program.Settings.ZoomFactor);

            swapButton.Width = (int)(28f * Program.Settings.ZoomFactor);
            swapButton.Height = (int)(20f * Program.Settings.ZoomFactor);
            swapButton.Left = (int)(26f * Program.Settings.ZoomFactor);
            swapButton.Top = (int)(74f * Program.Settings.ZoomFactor);

            changeToCurrencyButton.Width = (int)(50f * Program.Settings.ZoomFactor);
            changeToCurrencyButton.Height = (int)(25f * Program.Settings.ZoomFactor);
            changeToCurrencyButton.Left = (int)(120f * Program.Settings.ZoomFactor);
            changeToCurrencyButton.Top = (int)(94f * Program.Settings.ZoomFactor);

            percentTextBox.Font = new Font("Trebuchet MS", 15f* Program.Settings.ZoomFactor);
            percentTextBox.Width = (int)(70f * Program.Settings.ZoomFactor);
            percentTextBox.Height = (int)(31f * Program.Settings.ZoomFactor);
            percentTextBox.Left = (int)(229f * Program.Settings.ZoomFactor);
            percentTextBox.Top = (int)(185f * Program.Settings.ZoomFactor);

            hoursNumericUpDown.Font = new Font("Trebuchet MS", 15f * Program.Settings.ZoomFactor);
            hoursNumericUpDown.Width = (int)(70f * Program.Settings.ZoomFactor);
            hoursNumericUpDown.Height = (int)(31f * Program.Settings.ZoomFactor);
            hoursNumericUpDown.Left = (int)(229f * Program.Settings.ZoomFactor);
            hoursNumericUpDown.Top = (int)(215f * Program.Settings.ZoomFactor);

            // The size comes from the slider's current image, which at this point is still the
            // designer's SliderOn, since the constructor swaps images only later.
            notificationsSlider.Width = (int)(notificationsSlider.Image.Width  * Program.Settings.ZoomFactor);
            notificationsSlider.Height = (int)(notificationsSlider.Image.Height * Program.Settings.ZoomFactor);
            notificationsSlider.Left = (int)(140f * Program.Settings.ZoomFactor);
            notificationsSlider.Top = (int)(256f * Program.Settings.ZoomFactor);

            // The high and low boxes copy the percent box's font, size and left edge, so the three
            // editors line up in one column.
            highTextBox.Font = percentTextBox.Font;
            highTextBox.Width = percentTextBox.Width;
            highTextBox.Height = percentTextBox.Height;
            highTextBox.Left = percentTextBox.Left;
            highTextBox.Top = (int)(345f * Program.Settings.ZoomFactor);

            lowTextBox.Font = highTextBox.Font;
            lowTextBox.Width = highTextBox.Width;
            lowTextBox.Height = highTextBox.Height;
            lowTextBox.Left = highTextBox.Left;
            lowTextBox.Top = (int)(375f * Program.Settings.ZoomFactor);

            highLowNotificationsSlider.Width = (int)(highLowNotificationsSlider.Image.Width * Program.Settings.ZoomFactor);
            highLowNotificationsSlider.Height = (int)(highLowNotificationsSlider.Image.Height * Program.Settings.ZoomFactor);
            highLowNotificationsSlider.Left = (int)(140f * Program.Settings.ZoomFactor);
            highLowNotificationsSlider.Top = (int)(416f * Program.Settings.ZoomFactor);

            resetHighLowButton.Height = highLowNotificationsSlider.Height;
            // Keeps the image's aspect ratio at the slider's height, using integer division. For
            // example, a 49 by 30 image at height 27 gives 49 * 27 / 30 = 44.
            resetHighLowButton.Width = resetHighLowButton.Image.Width * resetHighLowButton.Height / resetHighLowButton.Image.Height;
            // The 8-pixel gap to the right of the slider is not scaled by zoom.
            resetHighLowButton.Left = highLowNotificationsSlider.Right + 8;
            resetHighLowButton.Top = highLowNotificationsSlider.Top;

            

            // The window's client area is sized to exactly fit the zoomed top bar plus the panel.
            ClientSize = new Size(editSubscriptionPanel.Width, topBarPanel.Height + editSubscriptionPanel.Height);
            this.ResumeLayout();
        }

        /// <summary>
        /// Commits an editor's text as if Enter had been pressed, by calling its KeyPress handler
        /// with '\r'. With a null sender, as from Save, it commits whichever editor has focus.
        /// Otherwise it commits the control that sent the Leave event.
        /// </summary>
        void lockValuesOnLeave(object sender)
        {
            if (sender == null)
            {
                if (percentTextBox.Focused)
                {
                    textBox_KeyPress(percentTextBox, new KeyPressEventArgs('\r'));
                }
                else if (highTextBox.Focused)
                {
                    textBox_KeyPress(highTextBox, new KeyPressEventArgs('\r'));
                }
                else if (lowTextBox.Focused)
                {
                    textBox_KeyPress(lowTextBox, new KeyPressEventArgs('\r'));
                }
                else if (hoursNumericUpDown.Focused)
                {
                    hoursNumericUpDown_KeyPress(hoursNumericUpDown, new KeyPressEventArgs('\r'));
                }
            }
            else
            {
                // Every TextBox goes through textBox_KeyPress, which picks the target field by
                // comparing the box with the three known boxes.
                if(sender is TextBox)
                {
                    textBox_KeyPress(sender, new KeyPressEventArgs('\r'));
                }
                else if(sender==hoursNumericUpDown)
                {
                    hoursNumericUpDown_KeyPress(hoursNumericUpDown, new KeyPressEventArgs('\r'));
                }
            }
        }
        private void saveButton_Click(object sender, EventArgs e)
        {
            // Commits any value typed but not yet confirmed with Enter before the fields are read.
            // If that text fails to parse, the field keeps its earlier value.
            lockValuesOnLeave(null);


            try
            {
                string currency1 = firstCurrency.code;
                string currency2 = secondCurrency.code;
                int hours = this.hours;
                double target = this.percent;
                string push = percentNotifications ? "1" : "0";
                double vMax = maxValue;
                double vMin = minValue;
                int vPush = highLowNotifications ? 1 : 0;

               
                // Makes sure vMin <= vMax is sent whichever way round the limits were entered.
                if (vMax < vMin)
                {
                    double tempv = vMax;
                    vMax = vMin;
                    vMin = tempv;
                }

                ESwID  eswid=null;
                if (selectedSubscription == null)
                {

                    // The percent-alert flag is passed both as an integer (Convert.ToInt32 of "1"
                    // or "0") and as the push string.
                    eswid = ES2ESwID(Program.Services.NewExtendedSubscription(
                        Program.Settings.AppID,
                        Program.Settings.MyPushID,
                        currency1,
                        currency2,
                        hours,
                        target,
                        Convert.ToInt32(push),
                        vMin,
                        vMax,
                        vPush,
                        0,
                        0,
                        push));
                }
                else
                {
                   
                    // The original from, to, hours and target go first and the new values follow.
                    // Parsing the stored hours or target can throw, which reaches the generic
                    // handler below. Only the first element of the returned array is used.
                    eswid = IS2ESwID(Program.Services.EditIncreasedSubscription(
                        Program.Settings.AppID,
                        Program.Settings.MyPushID,
                        selectedSubscription.from,
                        selectedSubscription.to,
                        int.Parse(selectedSubscription.hours),
                        double.Parse(selectedSubscription.target, CultureInfo.InvariantCulture),
                        currency1,
                        currency2,
                        hours,
                        target,
                        percentNotifications?1:0,
                        vMin,
                        vMax,
                        vPush,
                        0,
                        0,
                        push,
                        0)[0]);

                    
                }

                // The service reports a failure through the from field. Throwing routes its text
                // to the generic handler's message box.
                if (eswid.from.StartsWith("Error"))
                {
                    throw new Exception(eswid.from);
                }
                
                // The subscription list reloads asynchronously. The dialog closes only after this
                // handler returns, so editedSubscription is set in time for the caller.
                Program.Subscriptions.LoadSubscriptionsAsync();
                DialogResult = DialogResult.OK ;
                editedSubscription = eswid;
            }
            catch (WebException)
            {
                // A WebException gets a fixed connection message instead of its own text. In both
                // handlers the form stays open, so the user can retry or cancel.
                MessageBox.Show("Impossible to contact with iCurrency service.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        

        /// <summary>
        /// After the swap the limits are recomputed for the new direction and the panel is
        /// repainted through resetHighLowButton_Click.
        /// </summary>
        private void swapButton_Click(object sender, EventArgs e)
        {
            CDS tempCDS = firstCurrency;
            firstCurrency = secondCurrency;
            secondCurrency = tempCDS;
            resetHighLowButton_Click(sender, e);
        }

        /// <summary>
        /// Enter parses the box's text with the invariant culture into percent, maxValue or
        /// minValue, then hides the box and repaints. Escape puts the stored value back into the
        /// box. If parsing fails, the catch beeps and the box stays visible with the bad text. The
        /// filter below then lets through only digits, Backspace and a single "." (the invariant
        /// separator). For example, with "1.5" in the box a second "." is dropped, and "-" can
        /// never be typed. Enter and Escape also reach the filter and are suppressed after they are
        /// handled.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            
            try
            {
                if (e.KeyChar == '\r')
                {
                    
                    if (textbox == percentTextBox)
                    {
                        percent = double.Parse(textbox.Text, CultureInfo.InvariantCulture);
                        
                    }
                    else if (textbox == highTextBox)
                    {
                        maxValue = double.Parse(textbox.Text, CultureInfo.InvariantCulture);
                        
                    }
                    else if (textbox==lowTextBox)
                    {
                        minValue = double.Parse(textbox.Text, CultureInfo.InvariantCulture);
                       
                    }
                    // Hiding the box shows the repainted value underneath it.
                    textbox.Visible = false;
                    UpdateStatus();
                }
                else if (e.KeyChar == '\x1b')
                {
                    // The stored value goes back into the box, so Save does not parse the
                    // discarded text.
                    textbox.Text = (textbox == percentTextBox ? percent : textbox == highTextBox ? maxValue : minValue).ToString("0.0###", CultureInfo.InvariantCulture);
                    textbox.Visible = false;
                }
            }
            catch
            {
                // Setting KeyChar to zero also stops the filter below from acting on the key.
                SystemSounds.Asterisk.Play();
                e.KeyChar = (char)0;
            }

            if (!Char.IsDigit(e.KeyChar))
            {
                if (!CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator.Contains(e.KeyChar)
                    || textbox.Text.Contains(e.KeyChar))
                {
                    if (e.KeyChar != (char)Keys.Back)
                    {
                        e.KeyChar = (char)0;
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the whole panel from the current fields onto render: background, Currencies
        /// box, Required performance box, then Limits box. Every field change must be followed by a
        /// call here to become visible. Fonts, pens and brushes are created at the current zoom on
        /// each call and disposed before it returns.
        /// </summary>
        private void UpdateStatus()
        {
            Graphics g = Graphics.FromImage(render);



            Font headerFont = new Font("Arial", (float)(13.5 * Program.Settings.ZoomFactor), FontStyle.Bold);
            Font labelFont = new Font("Trebuchet MS", 13f * Program.Settings.ZoomFactor, FontStyle.Regular);
            Font codeFont = new Font("Trebuchet MS", 18f * Program.Settings.ZoomFactor, FontStyle.Regular);
            Font nameFont = new Font("Arial", 10f * Program.Settings.ZoomFactor, FontStyle.Regular);
            Font valueFont = new Font("Trebuchet MS", 15f * Program.Settings.ZoomFactor, FontStyle.Regular);


            Pen fadedWhite = new Pen(Color.FromArgb(125, Color.White), 1f);
            Brush white = new SolidBrush(Color.White);
            Brush gray = new SolidBrush(Color.Gray);
            Brush blue = new SolidBrush(Color.Blue);
            Brush fadedWhiteBrush = new SolidBrush(Color.FromArgb(125, Color.White));


            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;



           // The scaled background is built only on the first call and drawn from the cache after
           // that.
           if (resizedBackground==null)
           {
               resizedBackground = new Bitmap((int)(Properties.Resources.background.Width * Program.Settings.ZoomFactor), (int)(Properties.Resources.background.Height * Program.Settings.ZoomFactor), PixelFormat.Format24bppRgb);
               Graphics gr = Graphics.FromImage(resizedBackground);
               gr.DrawImage(Properties.Resources.background, 0, 0, resizedBackground.Width, resizedBackground.Height);
                gr.Dispose();
           }
           g.DrawImage(resizedBackground,0,0);

            
            // Each header is drawn twice, first in gray 2 units down and right, then in white,
            // which gives a drop shadow.
            g.DrawString("Currencies", headerFont, gray, 12f *Program.Settings.ZoomFactor, 16f * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Currencies", headerFont, white, 10f * Program.Settings.ZoomFactor, 14f * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            

            
            System.Drawing.Drawing2D.GraphicsPath path;
            
            path = new System.Drawing.Drawing2D.GraphicsPath();

            // Builds a rounded rectangle from four 20-unit corner arcs, spanning x from 9 to 310
            // and y from 40 to 128 in design units.
            path.AddArc( 9 * Program.Settings.ZoomFactor , 40 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 180, 90);
            path.AddArc(290 * Program.Settings.ZoomFactor, 40 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 270, 90);
            path.AddArc(290 * Program.Settings.ZoomFactor, 108 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 0, 90);
            path.AddArc( 9 * Program.Settings.ZoomFactor, 108 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 90, 90);
            path.CloseFigure();

            
            g.FillPath(fadedWhiteBrush, path);
            g.DrawPath(fadedWhite, path);

            // A divider at y 84 separates the From row from the To row.
            g.DrawLine(fadedWhite,  9 * Program.Settings.ZoomFactor, 84 * Program.Settings.ZoomFactor, 310 * Program.Settings.ZoomFactor, 84 * Program.Settings.ZoomFactor);


            Bitmap bmpFlag1 = Program.Settings.LoadFlag(firstCurrency.code);
            g.DrawString("From", labelFont, blue, 21 * Program.Settings.ZoomFactor, 53 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawImage(bmpFlag1, 71 * Program.Settings.ZoomFactor, 50 * Program.Settings.ZoomFactor, 40 * Program.Settings.ZoomFactor, 25 * Program.Settings.ZoomFactor);
            g.DrawString(firstCurrency.code, codeFont, white, 122 * Program.Settings.ZoomFactor, 48 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString(firstCurrency.name, nameFont, white, 175 * Program.Settings.ZoomFactor, 56 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            
            Bitmap bmpFlag2 = Program.Settings.LoadFlag(secondCurrency.code);
            g.DrawString("To", labelFont, blue, 42 * Program.Settings.ZoomFactor, 100 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawImage(bmpFlag2, 71 * Program.Settings.ZoomFactor, 94 * Program.Settings.ZoomFactor, 40 * Program.Settings.ZoomFactor, 25 * Program.Settings.ZoomFactor);
            g.DrawString(secondCurrency.code, codeFont, white, 122 * Program.Settings.ZoomFactor, 92 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString(secondCurrency.name, nameFont, white, 175 * Program.Settings.ZoomFactor, 100 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            
            g.DrawString("Required performance", headerFont, gray, 12 * Program.Settings.ZoomFactor, 155 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Required performance", headerFont, white, 10 * Program.Settings.ZoomFactor, 153 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            
            path.Dispose();
            path = new System.Drawing.Drawing2D.GraphicsPath();



            // The performance box uses the same corner arcs, spanning y from 179 to 290.
            path.AddArc(9 * Program.Settings.ZoomFactor, 179 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 180, 90);
            path.AddArc(290 * Program.Settings.ZoomFactor, 179 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 270, 90);
            path.AddArc(290 * Program.Settings.ZoomFactor, 270 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 0, 90);
            path.AddArc( 9 * Program.Settings.ZoomFactor, 270 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 90, 90);
            path.CloseFigure();

            
            g.FillPath(fadedWhiteBrush, path);
            g.DrawPath(fadedWhite, path);

            g.DrawLine(fadedWhite,  9 * Program.Settings.ZoomFactor, 246 * Program.Settings.ZoomFactor, 310 * Program.Settings.ZoomFactor, 246 * Program.Settings.ZoomFactor);
           
           
          
            g.DrawString("Show changes bigger than", labelFont, blue, 24 * Program.Settings.ZoomFactor, 192 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            // The format shows one or two decimals plus a percent sign. For example, 1 gives
            // "1.0%" and 1.25 gives "1.25%".
            g.DrawString(percent.ToString("0.0#'%'", CultureInfo.InvariantCulture), valueFont, white, 231 * Program.Settings.ZoomFactor, 188 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("that occurred in the past", labelFont, blue, 24 * Program.Settings.ZoomFactor, 221 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            // For example, 24 is drawn as "24 hrs".
            g.DrawString(hours.ToString("0' hrs'", CultureInfo.InvariantCulture), valueFont, white, 231 * Program.Settings.ZoomFactor, 218 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Notifications", labelFont, blue, 24 * Program.Settings.ZoomFactor, 260 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            g.DrawString("Limits", headerFont, gray, 12 * Program.Settings.ZoomFactor, 315 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Limits", headerFont, white, 10 * Program.Settings.ZoomFactor, 313 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            
            // The limits box reuses the performance box path shifted down 160 design units, and
            // its text rows use the same y offsets plus limitsOffset. Transform changes the path in
            // place, which is why the performance box is filled and drawn before this.
            float limitsOffset=160 * Program.Settings.ZoomFactor ;
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(0 * Program.Settings.ZoomFactor, limitsOffset);
            path.Transform(matrix);


            g.FillPath(fadedWhiteBrush, path);
            g.DrawPath(fadedWhite, path);

            g.DrawLine(fadedWhite,  9 * Program.Settings.ZoomFactor, limitsOffset + 246 * Program.Settings.ZoomFactor, 310 * Program.Settings.ZoomFactor, limitsOffset + 246 * Program.Settings.ZoomFactor);
            g.DrawString("Report values above", labelFont, blue, 24 * Program.Settings.ZoomFactor, limitsOffset + 192 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            // The format shows one to four decimals. For example, 1.2 gives "1.2" and 0.123456
            // gives "0.1235".
            g.DrawString(maxValue.ToString("0.0###", CultureInfo.InvariantCulture), valueFont, white, 231 * Program.Settings.ZoomFactor, limitsOffset + 188 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Report values below", labelFont, blue, 24 * Program.Settings.ZoomFactor, limitsOffset + 221 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString(minValue.ToString("0.0###", CultureInfo.InvariantCulture), valueFont, white, 231 * Program.Settings.ZoomFactor, limitsOffset + 218 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
            g.DrawString("Notifications", labelFont, blue, 24 * Program.Settings.ZoomFactor, limitsOffset +260 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

            headerFont.Dispose();
            labelFont.Dispose();
            codeFont.Dispose();
            nameFont.Dispose();
            valueFont.Dispose();
            fadedWhite.Dispose();
            white.Dispose();
            gray.Dispose();
            blue.Dispose();
            fadedWhiteBrush.Dispose();
            path.Dispose();
            matrix.Dispose();





            g.Dispose();
            // render is changed in place, so the panel has to be told to repaint from it.
            editSubscriptionPanel.Refresh();

        }



        /// <summary>
        /// Shows an editor only while the pointer is over its painted value and no editor has
        /// focus, reloading its text from the field each time. An unfocused editor is hidden once
        /// the pointer moves onto the panel elsewhere. While an editor is visible the pointer is
        /// over that child control, so the panel receives no move events there. The two currency
        /// buttons are visible only while the pointer is inside them.
        /// </summary>
        private void editSubscriptionPanel_MouseMove(object sender, MouseEventArgs e)
        {
            bool hasfocus = hoursNumericUpDown.Focused || percentTextBox.Focused || highTextBox.Focused || lowTextBox.Focused;

            Rectangle rect = percentTextBox.Bounds;
            if (rect.Contains(e.Location) && !hasfocus)
            {
                percentTextBox.Text = percent.ToString("0.0###", CultureInfo.InvariantCulture);
                percentTextBox.Visible = true;
            }
            else if (!percentTextBox.Focused)
            {
                percentTextBox.Visible = false;
            }


            rect = hoursNumericUpDown.Bounds;
            if (rect.Contains(e.Location) && !hasfocus)
            {
                hoursNumericUpDown.Value = hours;
                hoursNumericUpDown.Visible = true;
            }
            else if (!hoursNumericUpDown.Focused)
            {
                hoursNumericUpDown.Visible = false;
            }

            
            rect = highTextBox.Bounds;
            if (rect.Contains(e.Location) && !hasfocus)
            {
                highTextBox.Text = maxValue.ToString("0.0###", CultureInfo.InvariantCulture);
                highTextBox.Visible = true;
            }
            else if (!highTextBox.Focused)
            {
                highTextBox.Visible = false;
            }

            rect = lowTextBox.Bounds;
            if (rect.Contains(e.Location) && !hasfocus)
            {
                lowTextBox.Text =  minValue.ToString("0.0###", CultureInfo.InvariantCulture);
                lowTextBox.Visible = true;
            }
            else if (!lowTextBox.Focused)
            {
                lowTextBox.Visible = false;
            }

            
            changeFromCurrencyButton.Visible = changeFromCurrencyButton.Bounds.Contains(e.Location);
            changeToCurrencyButton.Visible = changeToCurrencyButton.Bounds.Contains(e.Location);

        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Commits the editor that lost focus before hiding all four, so the value survives the
        /// hide.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            lockValuesOnLeave(sender);

            percentTextBox.Visible = false;
            hoursNumericUpDown.Visible = false;
            highTextBox.Visible = false;
            lowTextBox.Visible = false;
        }

        /// <summary>
        /// Enter takes the spinner's value, which the designer limits to 1 through 9999, and caps
        /// it at maxHours(). For example, with currency limits of 48 and 24, an entry of 100 shows
        /// a message naming 24 and stores 24. Escape resets the spinner to the stored hours.
        /// </summary>
        private void hoursNumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar=='\r')
            {
                
                int val = (int)hoursNumericUpDown.Value;
                
                if (val>maxHours())
                {
                    MessageBox.Show("The maximum allowed hours for this subscription are "+maxHours(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    hours = maxHours();
                }
                else
                {
                    hours = val;
                }
                hoursNumericUpDown.Visible = false;



                UpdateStatus();
            }
            else if (e.KeyChar=='\x1b')
            {
                hoursNumericUpDown.Value = hours;
                hoursNumericUpDown.Visible = false;
            }
        }

        private void editSubscriptionPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Moving focus to the panel makes a focused editor fire Leave, which commits its
            // value.
            editSubscriptionPanel.Focus();
        }

        /// <summary>
        /// Opens the currency picker. On OK it replaces the From currency, recalculates the limits
        /// for the new pair and repaints. The button is hidden either way, since the pointer may
        /// have left it while the dialog was open.
        /// </summary>
        private void changeFromCurrencyButton_Click(object sender, EventArgs e)
        {
            SelectCurrencyForm selform = new SelectCurrencyForm(firstCurrency);
            if (selform.ShowDialog()==DialogResult.OK)
            {
                firstCurrency = selform.SelectedCurrency;
                Program.Subscriptions.getDefaultMinMaxValues(firstCurrency, secondCurrency, out minValue, out maxValue);
                resetHighLowButton_Click(sender, e);
            }
            changeFromCurrencyButton.Visible = false;
        }

        /// <summary>
        /// Same as the From handler, but for the To currency.
        /// </summary>
        private void changeToCurrencyButton_Click(object sender, EventArgs e)
        {
            SelectCurrencyForm selform = new SelectCurrencyForm(secondCurrency);
            if (selform.ShowDialog() == DialogResult.OK)
            {
                secondCurrency = selform.SelectedCurrency;
                Program.Subscriptions.getDefaultMinMaxValues(firstCurrency, secondCurrency, out minValue, out maxValue);
                resetHighLowButton_Click(sender, e);
            }
            changeToCurrencyButton.Visible = false;
            
        }

        /// <summary>
        /// Only the slider's image changes here, because the slider is its own control and is not
        /// part of render.
        /// </summary>
        private void notificationsSlider_Click(object sender, EventArgs e)
        {
            percentNotifications = !percentNotifications;
            notificationsSlider.Image = percentNotifications ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

        }

        private void highLowNotificationsSlider_Click(object sender, EventArgs e)
        {
            highLowNotifications = !highLowNotifications;
            highLowNotificationsSlider.Image = highLowNotifications ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
        }

        /// <summary>
        /// Copies the new-subscription reply field by field into an ESwID, so both save paths give
        /// one type. ID is set to an empty string here, while IS2ESwID copies it.
        /// </summary>
        ESwID ES2ESwID(ES es)
        {
            ESwID eswid = new ESwID();
 
            eswid.date = es.date;
            eswid.from = es.from;
            eswid.hdate=es.hdate;
            eswid.hours=es.hours;
            eswid.hrate=es.hrate;
            eswid.ID ="";
            eswid.isPercentagePushable=es.isPercentagePushable;
            eswid.isValuePushable = es.isValuePushable;
            eswid.ldate = es.ldate;
            eswid.low = es.low;
            eswid.push = es.push;
            eswid.rate = es.rate;
            eswid.specialBit = es.specialBit;
            eswid.target = es.target;
            eswid.tdate = es.tdate;
            eswid.to = es.to;
            eswid.top = es.top;
            eswid.vMax = es.vMax;
            eswid.vMin = es.vMin;
            
            return eswid;
        }
        ESwID IS2ESwID(IS es)
        {
            ESwID eswid = new ESwID();

            eswid.date = es.date;
            eswid.from = es.from;
            eswid.hdate = es.hdate;
            eswid.hours = es.hours;
            eswid.hrate = es.hrate;
            eswid.ID = es.ID;
            eswid.isPercentagePushable = es.isPercentagePushable;
            eswid.isValuePushable = es.isValuePushable;
            eswid.ldate = es.ldate;
            eswid.low = es.low;
            eswid.push = es.push;
            eswid.rate = es.rate;
            eswid.specialBit = es.specialBit;
            eswid.target = es.target;
            eswid.tdate = es.tdate;
            eswid.to = es.to;
            eswid.top = es.top;
            eswid.vMax = es.vMax;
            eswid.vMin = es.vMin;

            return eswid;
        }

        /// <summary>
        /// Resets the limits to the pair's defaults and repaints. Swap and both currency pickers
        /// call it as well.
        /// </summary>
        private void resetHighLowButton_Click(object sender, EventArgs e)
        {
            Program.Subscriptions.getDefaultMinMaxValues(firstCurrency, secondCurrency, out minValue, out maxValue);
            UpdateStatus();
        }
    }
}
