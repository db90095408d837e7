namespace iCurrency_Desktop
{
    partial class ConfigureChartForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureChartForm));
            this.showMinMaxSlider = new System.Windows.Forms.PictureBox();
            this.topBarPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.PictureBox();
            this.cancelButton = new System.Windows.Forms.PictureBox();
            this.displayDefaultButton = new System.Windows.Forms.RadioButton();
            this.displayAutoWarningButton = new System.Windows.Forms.RadioButton();
            this.displayAutoNoWarningButton = new System.Windows.Forms.RadioButton();
            this.showSupportResistanceLinesSlider = new System.Windows.Forms.PictureBox();
            this.showSupportResistanceDataPointsSlider = new System.Windows.Forms.PictureBox();
            this.proxTextBox = new System.Windows.Forms.TextBox();
            this.showApproximationCurveSlider = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.showMinMaxSlider)).BeginInit();
            this.topBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.saveButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showSupportResistanceLinesSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showSupportResistanceDataPointsSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showApproximationCurveSlider)).BeginInit();
            this.SuspendLayout();
            // 
            // showMinMaxSlider
            // 
            this.showMinMaxSlider.BackColor = System.Drawing.Color.Transparent;
            this.showMinMaxSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.showMinMaxSlider.Location = new System.Drawing.Point(118, 195);
            this.showMinMaxSlider.Name = "showMinMaxSlider";
            this.showMinMaxSlider.Size = new System.Drawing.Size(94, 27);
            this.showMinMaxSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.showMinMaxSlider.TabIndex = 10;
            this.showMinMaxSlider.TabStop = false;
            this.showMinMaxSlider.Click += new System.EventHandler(this.showMinMaxSlider_Click);
            // 
            // topBarPanel
            // 
            this.topBarPanel.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.top;
            this.topBarPanel.Controls.Add(this.saveButton);
            this.topBarPanel.Controls.Add(this.cancelButton);
            this.topBarPanel.Location = new System.Drawing.Point(1, 13);
            this.topBarPanel.Name = "topBarPanel";
            this.topBarPanel.Size = new System.Drawing.Size(281, 46);
            this.topBarPanel.TabIndex = 11;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.SaveButton;
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveButton.Location = new System.Drawing.Point(229, 3);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(49, 31);
            this.saveButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.saveButton.TabIndex = 12;
            this.saveButton.TabStop = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.CancelButton;
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cancelButton.Location = new System.Drawing.Point(3, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(61, 31);
            this.cancelButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cancelButton.TabIndex = 13;
            this.cancelButton.TabStop = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // displayDefaultButton
            // 
            this.displayDefaultButton.AutoSize = true;
            this.displayDefaultButton.BackColor = System.Drawing.Color.Transparent;
            this.displayDefaultButton.Location = new System.Drawing.Point(13, 83);
            this.displayDefaultButton.Name = "displayDefaultButton";
            this.displayDefaultButton.Size = new System.Drawing.Size(59, 17);
            this.displayDefaultButton.TabIndex = 12;
            this.displayDefaultButton.TabStop = true;
            this.displayDefaultButton.Text = "Default";
            this.displayDefaultButton.UseVisualStyleBackColor = false;
            this.displayDefaultButton.CheckedChanged += new System.EventHandler(this.displayButtonGroup_CheckedChanged);
            // 
            // displayAutoWarningButton
            // 
            this.displayAutoWarningButton.AutoSize = true;
            this.displayAutoWarningButton.BackColor = System.Drawing.Color.Transparent;
            this.displayAutoWarningButton.Location = new System.Drawing.Point(13, 106);
            this.displayAutoWarningButton.Name = "displayAutoWarningButton";
            this.displayAutoWarningButton.Size = new System.Drawing.Size(170, 17);
            this.displayAutoWarningButton.TabIndex = 13;
            this.displayAutoWarningButton.TabStop = true;
            this.displayAutoWarningButton.Text = "Autoscale with Warning Bands";
            this.displayAutoWarningButton.UseVisualStyleBackColor = false;
            this.displayAutoWarningButton.CheckedChanged += new System.EventHandler(this.displayButtonGroup_CheckedChanged);
            // 
            // displayAutoNoWarningButton
            // 
            this.displayAutoNoWarningButton.AutoSize = true;
            this.displayAutoNoWarningButton.BackColor = System.Drawing.Color.Transparent;
            this.displayAutoNoWarningButton.Location = new System.Drawing.Point(13, 129);
            this.displayAutoNoWarningButton.Name = "displayAutoNoWarningButton";
            this.displayAutoNoWarningButton.Size = new System.Drawing.Size(185, 17);
            this.displayAutoNoWarningButton.TabIndex = 14;
            this.displayAutoNoWarningButton.TabStop = true;
            this.displayAutoNoWarningButton.Text = "Autoscale without Warning Bands";
            this.displayAutoNoWarningButton.UseVisualStyleBackColor = false;
            this.displayAutoNoWarningButton.CheckedChanged += new System.EventHandler(this.displayButtonGroup_CheckedChanged);
            // 
            // showSupportResistanceLinesSlider
            // 
            this.showSupportResistanceLinesSlider.BackColor = System.Drawing.Color.Transparent;
            this.showSupportResistanceLinesSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.showSupportResistanceLinesSlider.Location = new System.Drawing.Point(118, 228);
            this.showSupportResistanceLinesSlider.Name = "showSupportResistanceLinesSlider";
            this.showSupportResistanceLinesSlider.Size = new System.Drawing.Size(94, 27);
            this.showSupportResistanceLinesSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.showSupportResistanceLinesSlider.TabIndex = 15;
            this.showSupportResistanceLinesSlider.TabStop = false;
            this.showSupportResistanceLinesSlider.Click += new System.EventHandler(this.showSupportResistanceLinesSlider_Click);
            // 
            // showSupportResistanceDataPointsSlider
            // 
            this.showSupportResistanceDataPointsSlider.BackColor = System.Drawing.Color.Transparent;
            this.showSupportResistanceDataPointsSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.showSupportResistanceDataPointsSlider.Location = new System.Drawing.Point(118, 162);
            this.showSupportResistanceDataPointsSlider.Name = "showSupportResistanceDataPointsSlider";
            this.showSupportResistanceDataPointsSlider.Size = new System.Drawing.Size(94, 27);
            this.showSupportResistanceDataPointsSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.showSupportResistanceDataPointsSlider.TabIndex = 16;
            this.showSupportResistanceDataPointsSlider.TabStop = false;
            this.showSupportResistanceDataPointsSlider.Click += new System.EventHandler(this.showSupportResistanceDataPointsSlider_Click);
            // 
            // proxTextBox
            // 
            this.proxTextBox.AcceptsReturn = true;
            this.proxTextBox.Font = new System.Drawing.Font("Trebuchet MS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.proxTextBox.Location = new System.Drawing.Point(204, 129);
            this.proxTextBox.Name = "proxTextBox";
            this.proxTextBox.Size = new System.Drawing.Size(70, 31);
            this.proxTextBox.TabIndex = 17;
            this.proxTextBox.Visible = false;
            this.proxTextBox.TextChanged += new System.EventHandler(this.proxTextBox_TextChanged);
            this.proxTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // showApproximationCurveSlider
            // 
            this.showApproximationCurveSlider.BackColor = System.Drawing.Color.Transparent;
            this.showApproximationCurveSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.showApproximationCurveSlider.Location = new System.Drawing.Point(188, 182);
            this.showApproximationCurveSlider.Name = "showApproximationCurveSlider";
            this.showApproximationCurveSlider.Size = new System.Drawing.Size(94, 27);
            this.showApproximationCurveSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.showApproximationCurveSlider.TabIndex = 18;
            this.showApproximationCurveSlider.TabStop = false;
            this.showApproximationCurveSlider.Click += new System.EventHandler(this.showApproximationCurveSlider_Click);
            // 
            // ConfigureChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.showApproximationCurveSlider);
            this.Controls.Add(this.proxTextBox);
            this.Controls.Add(this.showSupportResistanceDataPointsSlider);
            this.Controls.Add(this.showSupportResistanceLinesSlider);
            this.Controls.Add(this.displayAutoNoWarningButton);
            this.Controls.Add(this.displayAutoWarningButton);
            this.Controls.Add(this.displayDefaultButton);
            this.Controls.Add(this.topBarPanel);
            this.Controls.Add(this.showMinMaxSlider);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureChartForm";
            this.Text = "Chart Settings";
            this.Load += new System.EventHandler(this.ConfigureChartForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConfigureChartForm_Paint);
            this.Shown += new System.EventHandler(this.ConfigureChartForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigureChartForm_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConfigureChartForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.showMinMaxSlider)).EndInit();
            this.topBarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.saveButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showSupportResistanceLinesSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showSupportResistanceDataPointsSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showApproximationCurveSlider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox showMinMaxSlider;
        private System.Windows.Forms.Panel topBarPanel;
        private System.Windows.Forms.PictureBox saveButton;
        private System.Windows.Forms.PictureBox cancelButton;
        private System.Windows.Forms.RadioButton displayDefaultButton;
        private System.Windows.Forms.RadioButton displayAutoWarningButton;
        private System.Windows.Forms.RadioButton displayAutoNoWarningButton;
        private System.Windows.Forms.PictureBox showSupportResistanceLinesSlider;
        private System.Windows.Forms.PictureBox showSupportResistanceDataPointsSlider;
        private System.Windows.Forms.TextBox proxTextBox;
        private System.Windows.Forms.PictureBox showApproximationCurveSlider;
    }
}
