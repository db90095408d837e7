/*
 * Edits the program-wide chart settings and keeps them in ChartSettings.xml in the application
 * directory. Two static objects hold the state: chartSettings is the live copy that the rest of
 * the program and this form's handlers read and change, and savedChartSettings holds the state
 * last loaded or saved. Sliders, radio buttons and the proximity box change only the live copy.
 * Every close resets the live copy from the saved one, so only a successful Save keeps edits.
 * loadChartSettingsFromFile must run before the form loads, because Load reads chartSettings right
 * away. On Load, each control is sized and placed by ZoomFactor, and the static text is painted
 * into a bitmap that serves as the form's background.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;

namespace iCurrency_Desktop
{
    public partial class ConfigureChartForm : Form
    {
        public ConfigureChartForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Layout is done in code by ZoomFactor, and the designer positions are overwritten.
        /// SuspendLayout here pairs with ResumeLayout at the end, so the control moves below are
        /// applied in one pass.
        /// </summary>
        private void ConfigureChartForm_Load(object sender, EventArgs e)
        {
            SuspendLayout();

            // Set up design:

            topBarPanel.Top = 0;
            topBarPanel.Left = 0;
            // The top bar is 44 by 440 at zoom 1 and 22 by 220 at zoom 0.5. Its width later sets
            // the client width.
            topBarPanel.Height = (int)(44 * Program.Settings.ZoomFactor);
            topBarPanel.Width = (int)(440 * Program.Settings.ZoomFactor);

            // The buttons take their size from their image's pixel size times the zoom, not from
            // the designer size.
            cancelButton.Width = (int)(cancelButton.BackgroundImage.Width * Program.Settings.ZoomFactor);
            cancelButton.Height = (int)(cancelButton.BackgroundImage.Height * Program.Settings.ZoomFactor);
            cancelButton.Left = (int)(5 * Program.Settings.ZoomFactor);
            cancelButton.Top = (int)(7 * Program.Settings.ZoomFactor);

            saveButton.Width = (int)(saveButton.BackgroundImage.Width * Program.Settings.ZoomFactor);
            saveButton.Height = (int)(saveButton.BackgroundImage.Height * Program.Settings.ZoomFactor);
            // Right-aligns Save with a 5-pixel margin. At zoom 1 with a 49-pixel-wide image, Left
            // = 440 - 49 - 5 = 386.
            saveButton.Left = (int)(topBarPanel.Width - saveButton.Width - 5 * Program.Settings.ZoomFactor);
            saveButton.Top = (int)(7 * Program.Settings.ZoomFactor);

            // Scales the designer size (94 by 27). At zoom 1.5 that gives 141 by 40, since 40.5 is
            // truncated. The slider's right edge sits 30 scaled pixels inside the top bar's right
            // edge.
            showMinMaxSlider.Width = (int)(showMinMaxSlider.Width * Program.Settings.ZoomFactor);
            showMinMaxSlider.Height = (int)(showMinMaxSlider.Height * Program.Settings.ZoomFactor);
            showMinMaxSlider.Top = (int)(225 * Program.Settings.ZoomFactor);
            showMinMaxSlider.Left = topBarPanel.Right - (int)(30 * Program.Settings.ZoomFactor) - showMinMaxSlider.Width;
            // The image shows the current live value, so a reopened form matches what the chart
            // uses.
            showMinMaxSlider.Image = chartSettings.showMinMaxLines ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

            // Each later slider copies this one's size and column and sits 13 scaled pixels under
            // the previous slider's Bottom. These blocks therefore have to run in this order.
            showSupportResistanceLinesSlider.Width = showMinMaxSlider.Width;
            showSupportResistanceLinesSlider.Height = showMinMaxSlider.Height;
            showSupportResistanceLinesSlider.Top = showMinMaxSlider.Bottom + (int)(13 * Program.Settings.ZoomFactor);
            showSupportResistanceLinesSlider.Left = showMinMaxSlider.Left;
            showSupportResistanceLinesSlider.Image = chartSettings.showSupportResistanceLines ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

            showSupportResistanceDataPointsSlider.Width = showMinMaxSlider.Width;
            showSupportResistanceDataPointsSlider.Height = showMinMaxSlider.Height;
            showSupportResistanceDataPointsSlider.Top = showSupportResistanceLinesSlider.Bottom + (int)(13 * Program.Settings.ZoomFactor);
            showSupportResistanceDataPointsSlider.Left = showMinMaxSlider.Left;
            showSupportResistanceDataPointsSlider.Image = chartSettings.showSupportResistancePoints ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

            showApproximationCurveSlider.Width = showMinMaxSlider.Width;
            showApproximationCurveSlider.Height = showMinMaxSlider.Height;
            showApproximationCurveSlider.Top = showSupportResistanceDataPointsSlider.Bottom + (int)(13 * Program.Settings.ZoomFactor);
            showApproximationCurveSlider.Left = showMinMaxSlider.Left;
            showApproximationCurveSlider.Image = chartSettings.showApproximationCurve ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;

            // The three radio buttons sit 60, 90 and 120 scaled pixels below the top bar, in one
            // column.
            displayDefaultButton.Font = new Font("Trebuchet MS", 13 * Program.Settings.ZoomFactor, FontStyle.Regular, GraphicsUnit.Point);
            displayDefaultButton.ForeColor = System.Drawing.Color.Blue;
            displayDefaultButton.Top = topBarPanel.Bottom + (int)(60 * Program.Settings.ZoomFactor);
            displayDefaultButton.Left = topBarPanel.Left + (int)(30 * Program.Settings.ZoomFactor);

            displayAutoWarningButton.Font = new Font("Trebuchet MS", 13 * Program.Settings.ZoomFactor, FontStyle.Regular, GraphicsUnit.Point);
            displayAutoWarningButton.ForeColor = System.Drawing.Color.Blue;
            displayAutoWarningButton.Top = topBarPanel.Bottom + (int)(90 * Program.Settings.ZoomFactor);
            displayAutoWarningButton.Left = topBarPanel.Left + (int)(30 * Program.Settings.ZoomFactor);

            displayAutoNoWarningButton.Font = new Font("Trebuchet MS", 13 * Program.Settings.ZoomFactor, FontStyle.Regular, GraphicsUnit.Point);
            displayAutoNoWarningButton.ForeColor = System.Drawing.Color.Blue;
            displayAutoNoWarningButton.Top = topBarPanel.Bottom + (int)(120 * Program.Settings.ZoomFactor);
            displayAutoNoWarningButton.Left = topBarPanel.Left + (int)(30 * Program.Settings.ZoomFactor);

            // The box stays hidden and lines up with the slider column, 35 scaled pixels below the
            // last slider's top. drawScreen paints the proximity value in the same spot, so the
            // box appears to replace the painted text.
            proxTextBox.Font = new Font("Trebuchet MS", 15 * Program.Settings.ZoomFactor);
            proxTextBox.Width = (int)(70 * Program.Settings.ZoomFactor);
            proxTextBox.Height = (int)(31 * Program.Settings.ZoomFactor);
            proxTextBox.Left = showSupportResistanceDataPointsSlider.Left;
            proxTextBox.Top = showApproximationCurveSlider.Top + (int)(35 * Program.Settings.ZoomFactor);

            // Set up options:
            switch (chartSettings.displayOptions)
            {
                // Setting Checked raises CheckedChanged, which writes the matching value back into
                // chartSettings.displayOptions.
                case ChartSettings.ChartDisplayOptions.AutoscaleWarningBands:
                    displayAutoWarningButton.Checked = true;
                    break;
                case ChartSettings.ChartDisplayOptions.AutoscaleNoWarningBands:
                    displayAutoNoWarningButton.Checked = true;
                    break;
                // Any other value lands here. Checking Default writes Default into the live
                // settings if that button was not already checked.
                default:
                    displayDefaultButton.Checked = true;
                    break;
            }

            // The height ends 30 scaled pixels below the proximity box.
            ClientSize = new Size(topBarPanel.Width, proxTextBox.Bottom + (int)(30 * Program.Settings.ZoomFactor));

            // These bitmaps use the full window size, borders included, which is larger than
            // ClientSize.
            render = new Bitmap(this.Width, this.Height);
            renderTemp = new Bitmap(this.Width, this.Height);

            resizedBackground = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(resizedBackground))
            {
                // The background is stretched once here, and drawScreen reuses it on every redraw.
                g.DrawImage(Properties.Resources.background, new Rectangle(new Point(0, 0), this.Size));
            }

            // render becomes the form's background. Later drawScreen calls redraw into this same
            // bitmap, so it must not be replaced or disposed while it is shown.
            drawScreen();
            this.BackgroundImage = render;

            this.ResumeLayout();
        }

        /// <summary>
        /// Draws the whole screen into renderTemp, then copies it into render in one step. The
        /// form's background is never shown half drawn.
        /// </summary>
        private void drawScreen()
        {
            using (Graphics gTemp = Graphics.FromImage(renderTemp))
            {
                Font headerFont = new Font("Arial", (float)(13.5 * Program.Settings.ZoomFactor), FontStyle.Bold);
                Font smallFont = new Font("Trebuchet MS", 13 * Program.Settings.ZoomFactor, FontStyle.Regular);

                Pen fadedWhite = new Pen(Color.FromArgb(125, Color.White), 1);

                Brush white = new SolidBrush(Color.White);
                Brush gray = new SolidBrush(Color.Gray);
                Brush blue = new SolidBrush(Color.Blue);
                Brush fadedWhiteBrush = new SolidBrush(Color.FromArgb(125, Color.White));

                gTemp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gTemp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gTemp.DrawImage(resizedBackground, 0, 0);

                // The gray copy sits 2 scaled pixels right and down from the white one, which
                // gives the title a drop shadow.
                gTemp.DrawString("Chart Display Options", headerFont, gray, 12 * Program.Settings.ZoomFactor, topBarPanel.Height + 16 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);
                gTemp.DrawString("Chart Display Options", headerFont, white, 10 * Program.Settings.ZoomFactor, topBarPanel.Height + 14 * Program.Settings.ZoomFactor, StringFormat.GenericTypographic);

                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                // Four arcs 20 scaled pixels across form a rounded box. It spans from 40 to 368
                // scaled pixels below the top bar's height, and the fill uses alpha 125 of 255.
                gp.AddArc(9 * Program.Settings.ZoomFactor, topBarPanel.Height + 40 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 180, 90);
                gp.AddArc(topBarPanel.Width - 30 * Program.Settings.ZoomFactor, topBarPanel.Height + 40 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 270, 90);
                gp.AddArc(topBarPanel.Width - 30 * Program.Settings.ZoomFactor, topBarPanel.Height + 348 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 0, 90);
                gp.AddArc(9 * Program.Settings.ZoomFactor, topBarPanel.Height + 348 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 90, 90);
                gp.CloseFigure();

                gTemp.FillPath(fadedWhiteBrush, gp);
                gTemp.DrawPath(fadedWhite, gp);

                // The separator sits halfway between the last radio button's bottom and the first
                // slider's top. A bottom of 200 and a top of 240 put it at y = 220.
                gTemp.DrawLine(fadedWhite, 9 * Program.Settings.ZoomFactor, (int)(displayAutoNoWarningButton.Bottom * 0.5 + showMinMaxSlider.Top * 0.5), topBarPanel.Width - 20 * Program.Settings.ZoomFactor, (int)(displayAutoNoWarningButton.Bottom * 0.5 + showMinMaxSlider.Top * 0.5));

                // Each label starts at the slider's top, shifted by a quarter of the slider height
                // less a quarter of the font height. A 27-pixel slider with a 23-pixel font gives
                // top + 1.
                gTemp.DrawString("Show Min/Max Lines on Chart", smallFont, blue, 42 * Program.Settings.ZoomFactor, showMinMaxSlider.Top + showMinMaxSlider.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);
                gTemp.DrawString("Show Resistance/Support Lines", smallFont, blue, 42 * Program.Settings.ZoomFactor, showSupportResistanceLinesSlider.Top + showSupportResistanceLinesSlider.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);
                gTemp.DrawString("Show Resistance/Support Points", smallFont, blue, 42 * Program.Settings.ZoomFactor, showSupportResistanceDataPointsSlider.Top + showSupportResistanceLinesSlider.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);
                gTemp.DrawString("Show Approximation Curve", smallFont, blue, 42 * Program.Settings.ZoomFactor, showApproximationCurveSlider.Top + showApproximationCurveSlider.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);
                // The format shows one to three decimals with a literal percent sign, independent
                // of the user's locale: 2.5 gives "2.5%", 3 gives "3.0%" and 0.12345 gives
                // "0.123%".
                gTemp.DrawString(chartSettings.proximity.ToString("0.0##'%'", CultureInfo.InvariantCulture), smallFont, blue, proxTextBox.Left, proxTextBox.Top + proxTextBox.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);
                gTemp.DrawString("Data Merge Proximity", smallFont, blue, 42 * Program.Settings.ZoomFactor, proxTextBox.Top + proxTextBox.Height / 4f - smallFont.Height / 4f, StringFormat.GenericTypographic);

                headerFont.Dispose();
                smallFont.Dispose();
                fadedWhite.Dispose();
                white.Dispose();
                gray.Dispose();
                blue.Dispose();
                fadedWhiteBrush.Dispose();
                gp.Dispose();
            }

            using (Graphics graphics = Graphics.FromImage(render))
            {
                graphics.DrawImageUnscaled(renderTemp, 0, 0);
            }

            // After Load, only the painted proximity value changes between calls, so only the
            // box's area is repainted. Passing false leaves child controls alone.
            Invalidate(proxTextBox.Bounds, false);
        }

        /// <summary>
        /// Nothing is drawn here, because the rendered bitmap is the form's BackgroundImage.
        /// </summary>
        private void ConfigureChartForm_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Only the live object changes here. Nothing reaches the file until Save.
        /// </summary>
        private void showMinMaxSlider_Click(object sender, EventArgs e)
        {
            chartSettings.showMinMaxLines = !chartSettings.showMinMaxLines;
            showMinMaxSlider.Image = chartSettings.showMinMaxLines ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
        }

        /// <summary>
        /// The event fires for both the button being cleared and the one being checked. Only the
        /// checked one changes the setting.
        /// </summary>
        private void displayButtonGroup_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                if (sender == displayAutoWarningButton)
                {
                    chartSettings.displayOptions = ChartSettings.ChartDisplayOptions.AutoscaleWarningBands;
                }
                else if (sender == displayAutoNoWarningButton)
                {
                    chartSettings.displayOptions = ChartSettings.ChartDisplayOptions.AutoscaleNoWarningBands;
                }
                else
                {
                    chartSettings.displayOptions = ChartSettings.ChartDisplayOptions.Default;
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The snapshot is reapplied here and once more by FormClosing, which Close triggers.
            chartSettings = new ChartSettings(savedChartSettings);
            Close();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Simulates Enter so the number in the box is parsed before writing. This happens even
            // if the box is hidden. Unparsable text leaves the old proximity in place.
            textBox_KeyPress(proxTextBox, new KeyPressEventArgs('\r'));
            if (!saveChartSettingsToFile())
            {
                // The dialog stays open with the edits, so the user can try again or cancel.
                MessageBox.Show("Could not save the chart settings.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Close raises FormClosing, which reloads the live copy from the snapshot. After a
            // successful save that snapshot equals what was written, so the edits survive.
            Close();
        }

        /// <summary>
        /// On success both static objects are set from the file, with the snapshot built as a
        /// separate object from the live one. A missing file or bad XML ends in the catch.
        /// </summary>
        public static void loadChartSettingsFromFile()
        {
            try
            {
                string fileName = Path.Combine(Program.Settings.ApplicationDirectory, "ChartSettings.xml");
                var serializer = new XmlSerializer(typeof(ChartSettings));

                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    chartSettings = (ChartSettings)serializer.Deserialize(fileStream);
                    savedChartSettings = new ChartSettings(chartSettings);
                }
            }
            catch (Exception)
            {
                // Writes the current live settings to the file, or a new ChartSettings if none
                // were ever loaded. The result is ignored here.
                saveChartSettingsToFile();
            }
        }

        /// <summary>
        /// Writes the live settings and, on success, makes them the saved snapshot. Answers whether
        /// the file was written.
        /// </summary>
        public static bool saveChartSettingsToFile()
        {
            try
            {
                // This is null when no load has succeeded yet, for example on first run with no
                // file.
                if (chartSettings == null)
                {
                    chartSettings = new ChartSettings();
                }

                // Creates the folder if it is missing, so the first write does not fail.
                Directory.CreateDirectory(Program.Settings.ApplicationDirectory);
                string fileName = Path.Combine(Program.Settings.ApplicationDirectory, "ChartSettings.xml");
                var serializer = new XmlSerializer(typeof(ChartSettings));

                // FileMode.Create replaces any existing file, so the result holds only the current
                // settings.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    serializer.Serialize(fileStream, chartSettings);
                }

                // The snapshot is taken only after the file was written. If writing throws, the
                // old snapshot stays, and Save keeps the dialog open.
                savedChartSettings = new ChartSettings(chartSettings);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Same toggle pattern as the min/max slider: it flips the live flag and swaps the image.
        /// </summary>
        private void showSupportResistanceLinesSlider_Click(object sender, EventArgs e)
        {
            chartSettings.showSupportResistanceLines = !chartSettings.showSupportResistanceLines;
            showSupportResistanceLinesSlider.Image = chartSettings.showSupportResistanceLines ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
        }

        private void showSupportResistanceDataPointsSlider_Click(object sender, EventArgs e)
        {
            chartSettings.showSupportResistancePoints = !chartSettings.showSupportResistancePoints;
            showSupportResistanceDataPointsSlider.Image = chartSettings.showSupportResistancePoints ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
        }

        /// <summary>
        /// The rest of the program reads the live settings here, while the form edits them in
        /// place. The second field holds the last loaded or saved state and is the only source the
        /// form restores from.
        /// </summary>
        public static ChartSettings chartSettings;
        static ChartSettings savedChartSettings;

        /// <summary>
        /// Runs on every close path, including Cancel, Save and the title-bar button, so unsaved
        /// edits never outlive the form.
        /// </summary>
        private void ConfigureChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            chartSettings = new ChartSettings(savedChartSettings);
        }

        private void ConfigureChartForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter parses the text with a dot decimal separator, whatever the user's locale. On
        /// failure the stored value stays. The box is then hidden and redrawn as painted text.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handle key press, only valid values are saved.
            if (e.KeyChar == '\r')
            {
                try { chartSettings.proximity = double.Parse(proxTextBox.Text, CultureInfo.InvariantCulture); }
                catch { }
                proxTextBox.Visible = false;
                drawScreen();
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                // Esc hides the box without parsing and puts the stored value back, so Save does
                // not parse the discarded text.
                proxTextBox.Text = chartSettings.proximity.ToString("0.0###", CultureInfo.InvariantCulture);
                proxTextBox.Visible = false;
            }

            // Ignore non digits, unless decimal.
            if (!Char.IsDigit(e.KeyChar))
            {
                // Only one dot is accepted. With "1.5" in the box, a second "." is dropped, while
                // "7" is accepted.
                if (!CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator.Contains(e.KeyChar) || proxTextBox.Text.Contains(e.KeyChar))
                {
                    if (e.KeyChar != (char)Keys.Back)
                    {
                        e.KeyChar = '\0';
                    }
                }
            }
        }

        /// <summary>
        /// While the box lacks focus, it shows only when the pointer is over its area. Each time it
        /// is shown, its text reloads from the live value and drops anything typed earlier. Once it
        /// has focus, it stays until Enter or Esc.
        /// </summary>
        private void ConfigureChartForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (!proxTextBox.Focused)
            {
                if (proxTextBox.Bounds.Contains(e.Location))
                {
                    proxTextBox.Text = chartSettings.proximity.ToString("0.0###", CultureInfo.InvariantCulture);
                    proxTextBox.Visible = true;
                }
                else
                {
                    proxTextBox.Visible = false;
                }
            }
        }

        /// <summary>
        /// Same toggle pattern, for the approximation-curve flag.
        /// </summary>
        private void showApproximationCurveSlider_Click(object sender, EventArgs e)
        {
            chartSettings.showApproximationCurve = !chartSettings.showApproximationCurve;
            showApproximationCurveSlider.Image = chartSettings.showApproximationCurve ? Properties.Resources.SliderOn : Properties.Resources.SliderOff;
        }

        /// <summary>
        /// render is the bitmap shown as the form's background, and renderTemp is scratch space for
        /// drawScreen. resizedBackground caches the stretched background image.
        /// </summary>
        Bitmap render;
        Bitmap renderTemp;
        Bitmap resizedBackground;

        private void proxTextBox_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
