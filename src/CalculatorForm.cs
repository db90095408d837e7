/*
 * Shows a fixed-size dialog that converts an amount between the two currencies of a subscription,
 * using the subscription's rate string. The constructor builds the controls, scales them by
 * Program.Settings.ZoomFactor, seeds the first box with "1.00" and computes the second box. It
 * then paints a static bitmap that the panel shows behind the text boxes. Editing either box
 * recomputes the other: the first amount times the rate gives the second, and the second divided
 * by the rate gives the first. Each TextChanged handler acts only while its own box has focus, so
 * writing to the other box does not trigger a calculation back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using iCurrency_Desktop.LimitedSecurityWebServices;
using System.Globalization;

namespace iCurrency_Desktop {
    public class CalculatorForm : Form {
        /// <summary>
        /// Supplies the currency codes (from, to) and the rate; the rate is a string parsed with
        /// the invariant culture on every conversion.
        /// </summary>
        private ESwID subscription;
        /// <summary>
        /// Bitmap sized to the panel and used as its background image; the form owns it and frees
        /// it in Dispose.
        /// </summary>
        private Bitmap render;
        /// <summary>
        /// Zoomed copy of the background resource, built on the first DrawScreen and reused
        /// afterwards.
        /// </summary>
        private Bitmap resizedBackground;

        private IContainer components;
        private FlickerFreePanel calculatorPanel;
        private TextBox secondAmountTextBox;
        private TextBox firstAmountTextBox;

        public CalculatorForm (ESwID subscription) {
            this.subscription = subscription;

            InitializeComponent ();
            // Must run before the bitmap is created, because it sets ClientSize, which the docked
            // panel fills, and it moves the text boxes whose Bottom DrawScreen uses.
            AdjustSizes ();

            firstAmountTextBox.Text = "1.00";
            // Called directly because the focus guard in firstAmountTextBox_TextChanged skips the
            // update while the box is not focused.
            updateSecondAmount ();

            render = new Bitmap (calculatorPanel.Width, calculatorPanel.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            DrawScreen ();
            calculatorPanel.BackgroundImage = render;
        }

        private void DrawScreen () {
            Graphics graphics = Graphics.FromImage (render);

            // The scaled background is drawn only once and cached for later calls.
            if (resizedBackground == null) {
                resizedBackground = new Bitmap ((int) (Properties.Resources.background.Width * Program.Settings.ZoomFactor), (int) (Properties.Resources.background.Height * Program.Settings.ZoomFactor), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                Graphics backgroundGraphics = Graphics.FromImage (resizedBackground);
                backgroundGraphics.DrawImage (Properties.Resources.background, 0, 0, resizedBackground.Width, resizedBackground.Height);

                backgroundGraphics.Dispose ();
            }
            graphics.DrawImage (resizedBackground, 0, 0);

            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // Text area to the right of the flags. At zoom 1.5 it spans x 165 to 450 and y 30 to
            // 105.
            RectangleF rectangle = new RectangleF (110 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 190 * Program.Settings.ZoomFactor, 50 * Program.Settings.ZoomFactor);

            StringFormat format = new StringFormat (StringFormat.GenericTypographic);
            format.LineAlignment = StringAlignment.Center;

            Font font = new Font ("Trebuchet MS", 32 * Program.Settings.ZoomFactor);
            Brush brush = new SolidBrush (Color.White);
            // Alpha 50 of 255 gives a faint white panel over the background.
            Brush backgroundBrush = new SolidBrush (Color.FromArgb (50, Color.White));

            // Rounded panel inset 10 units on every side. At zoom 1 with a 320-wide client it is
            // 300 wide, with corners of diameter 20.
            System.Drawing.Drawing2D.GraphicsPath roundRect = ConstructRoundRectPath (10 * Program.Settings.ZoomFactor, 10 * Program.Settings.ZoomFactor, ClientSize.Width - 20 * Program.Settings.ZoomFactor, ClientSize.Height - 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor);
            graphics.FillPath (backgroundBrush, roundRect);

            // When LoadFlag returns null, the flag is skipped and only the currency code is drawn.
            Image flag = Program.Settings.LoadFlag (subscription.from);
            if (flag != null)
                graphics.DrawImage (flag, 20 * Program.Settings.ZoomFactor, 20 * Program.Settings.ZoomFactor, 80 * Program.Settings.ZoomFactor, 50 * Program.Settings.ZoomFactor);
            graphics.DrawString (subscription.from, font, brush, rectangle, format);

            flag = Program.Settings.LoadFlag (subscription.to);
            if (flag != null)
                graphics.DrawImage (flag, 20 * Program.Settings.ZoomFactor, firstAmountTextBox.Bottom + 10 * Program.Settings.ZoomFactor, 80 * Program.Settings.ZoomFactor, 50 * Program.Settings.ZoomFactor);
            // The same rectangle is reused for the second row, with only Y moved to 10 units below
            // the first text box.
            rectangle.Y = firstAmountTextBox.Bottom + 10 * Program.Settings.ZoomFactor;
            graphics.DrawString (subscription.to, font, brush, rectangle, format);

            // Only the drawing objects created here are released; render stays alive as the
            // panel's background.
            format.Dispose ();
            font.Dispose ();
            brush.Dispose ();
            backgroundBrush.Dispose ();
            roundRect.Dispose ();
            graphics.Dispose ();
        }

        /// <summary>
        /// Adds four quarter arcs clockwise from the top-left corner; AddArc joins each arc to the
        /// previous one with a straight line, which forms the edges. The -1 keeps the right and
        /// bottom arcs inside the last pixel column and row.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath ConstructRoundRectPath (float left, float top, float width, float height, float cornerDiameter) {
            System.Drawing.Drawing2D.GraphicsPath roundRect = new System.Drawing.Drawing2D.GraphicsPath ();

            // top left
            roundRect.AddArc (left, top, cornerDiameter, cornerDiameter, 180, 90);

            // top right
            roundRect.AddArc (left + width - cornerDiameter - 1, top, cornerDiameter, cornerDiameter, 270, 90);

            // bottom right
            roundRect.AddArc (left + width - cornerDiameter - 1, top + height - cornerDiameter - 1, cornerDiameter, cornerDiameter, 0, 90);

            // bottom left
            roundRect.AddArc (left, top + height - cornerDiameter - 1, cornerDiameter, cornerDiameter, 90, 90);

            // The path is left open; FillPath closes it implicitly. The caller disposes it.
            return roundRect;
        }

        /// <summary>
        /// Overrides the designer positions, fonts and client size with zoomed values. At zoom 1, a
        /// first box 31 high has its bottom at 111, so the second box starts at 181 and the client
        /// height is 20 plus the second box's bottom.
        /// </summary>
        private void AdjustSizes () {
            SuspendLayout ();

            firstAmountTextBox.Font = new Font ("Trebuchet MS", 15 * Program.Settings.ZoomFactor);
            firstAmountTextBox.Width = (int) (280 * Program.Settings.ZoomFactor);
            firstAmountTextBox.Left = (int) (20 * Program.Settings.ZoomFactor);
            firstAmountTextBox.Top = (int) (80 * Program.Settings.ZoomFactor);
            // Both boxes share one Font instance.
            secondAmountTextBox.Font = firstAmountTextBox.Font;
            secondAmountTextBox.Left = firstAmountTextBox.Left;
            secondAmountTextBox.Width = firstAmountTextBox.Width;
            secondAmountTextBox.Top = (int) (70 * Program.Settings.ZoomFactor) + firstAmountTextBox.Bottom;

            ClientSize = new Size ((int) (320 * Program.Settings.ZoomFactor), (int) (20 * Program.Settings.ZoomFactor) + secondAmountTextBox.Bottom);

            ResumeLayout ();
        }

        /// <summary>
        /// Ignores changes made in code, such as updateFirstAmount writing this box, so the two
        /// boxes do not update each other in a loop.
        /// </summary>
        private void firstAmountTextBox_TextChanged (object sender, EventArgs e) {
            if (firstAmountTextBox.Focused)
                updateSecondAmount ();
        }

        /// <summary>
        /// With rate "1.25" and a second amount of "10", the first box becomes "8". Text that
        /// cannot be parsed, such as "" or ".", throws; the exception is swallowed and the box
        /// keeps its old value.
        /// </summary>
        private void updateFirstAmount () {
            try {
                double secondAmount = double.Parse (secondAmountTextBox.Text, CultureInfo.InvariantCulture);
                double rate = double.Parse (subscription.rate, CultureInfo.InvariantCulture);

                firstAmountTextBox.Text = (secondAmount / rate).ToString (CultureInfo.InvariantCulture);
            }
            catch { }
        }

        /// <summary>
        /// With a first amount of "2" and rate "1.25", the second box becomes "2.5". Parse failures
        /// are swallowed in the same way as in updateFirstAmount.
        /// </summary>
        private void updateSecondAmount () {
            try {
                double firstAmount = double.Parse (firstAmountTextBox.Text, CultureInfo.InvariantCulture);
                double rate = double.Parse (subscription.rate, CultureInfo.InvariantCulture);

                secondAmountTextBox.Text = (firstAmount * rate).ToString (CultureInfo.InvariantCulture);
            }
            catch { }
        }

        /// <summary>
        /// Shared by both amount boxes; sender is the box being typed in. A minus sign is rejected,
        /// so negative amounts cannot be typed.
        /// </summary>
        private void amountTextBoxes_KeyPress (object sender, KeyPressEventArgs e) {
            // Accepts digits, backspace and the invariant decimal separator. The
            // separator is accepted only if the box does not already contain one.
            if (!char.IsDigit (e.KeyChar)
                && !(CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator.Contains (e.KeyChar) && !((Control) sender).Text.Contains (e.KeyChar))
                && e.KeyChar != (char) Keys.Back) {
                // Setting KeyChar to '\0' suppresses the keystroke.
                e.KeyChar = '\0';
            }
        }

        /// <summary>
        /// Mirrors firstAmountTextBox_TextChanged, in the other direction.
        /// </summary>
        private void secondAmountTextBox_TextChanged (object sender, EventArgs e) {
            if (secondAmountTextBox.Focused)
                updateFirstAmount ();
        }

        protected override void Dispose (bool disposing) {
            if (disposing && components != null)
                components.Dispose ();
            // The two bitmaps are not in components, so they are disposed here explicitly.
            if (disposing && render != null)
                render.Dispose ();
            if (disposing && resizedBackground != null)
                resizedBackground.Dispose ();
            base.Dispose (disposing);
        }

        /// <summary>
        /// Designer-style setup; AdjustSizes later replaces the sizes, positions and fonts set
        /// here.
        /// </summary>
        private void InitializeComponent () {
            components = new Container ();
            calculatorPanel = new FlickerFreePanel (components);
            secondAmountTextBox = new TextBox ();
            firstAmountTextBox = new TextBox ();
            calculatorPanel.SuspendLayout ();
            SuspendLayout ();

            // calculatorPanel
            calculatorPanel.Controls.Add (secondAmountTextBox);
            calculatorPanel.Controls.Add (firstAmountTextBox);
            calculatorPanel.Dock = DockStyle.Fill;
            calculatorPanel.Location = new Point (0, 0);
            calculatorPanel.Name = "calculatorPanel";
            calculatorPanel.Size = new Size (320, 460);
            calculatorPanel.TabIndex = 0;

            // secondAmountTextBox
            secondAmountTextBox.Font = new Font ("Trebuchet MS", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            secondAmountTextBox.Location = new Point (20, 181);
            secondAmountTextBox.Name = "secondAmountTextBox";
            secondAmountTextBox.Size = new Size (280, 31);
            secondAmountTextBox.TabIndex = 1;
            secondAmountTextBox.Text = "1.00";
            secondAmountTextBox.TextAlign = HorizontalAlignment.Right;
            // Each box gets its own TextChanged handler, and both share the KeyPress filter.
            secondAmountTextBox.TextChanged += new EventHandler (secondAmountTextBox_TextChanged);
            secondAmountTextBox.KeyPress += new KeyPressEventHandler (amountTextBoxes_KeyPress);

            // firstAmountTextBox
            firstAmountTextBox.Font = new Font ("Trebuchet MS", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            firstAmountTextBox.Location = new Point (20, 80);
            firstAmountTextBox.Name = "firstAmountTextBox";
            firstAmountTextBox.Size = new Size (280, 31);
            firstAmountTextBox.TabIndex = 0;
            firstAmountTextBox.Text = "1.00";
            firstAmountTextBox.TextAlign = HorizontalAlignment.Right;
            firstAmountTextBox.TextChanged += new EventHandler (firstAmountTextBox_TextChanged);
            firstAmountTextBox.KeyPress += new KeyPressEventHandler (amountTextBoxes_KeyPress);

            // CalculatorForm
            AutoScaleDimensions = new SizeF (6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            // Initial size only; AdjustSizes recomputes it from the zoom factor.
            ClientSize = new Size (320, 460);
            Controls.Add (calculatorPanel);
            // A fixed border with no maximize or minimize buttons keeps the painted background the
            // same size as the window.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Properties.Resources.iCurrency_Desktop_Icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CalculatorForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Calculator";
            calculatorPanel.ResumeLayout (false);
            calculatorPanel.PerformLayout ();
            ResumeLayout (false);
        }
    }
}
