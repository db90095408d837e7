namespace iCurrency_Desktop
{
    partial class AddSubscriptionForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSubscriptionForm));
            this.topBarPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.PictureBox();
            this.cancelButton = new System.Windows.Forms.PictureBox();
            this.editSubscriptionPanel = new FlickerFreePanel(this.components);
            this.resetHighLowButton = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.highLowNotificationsSlider = new System.Windows.Forms.PictureBox();
            this.lowTextBox = new System.Windows.Forms.TextBox();
            this.highTextBox = new System.Windows.Forms.TextBox();
            this.notificationsSlider = new System.Windows.Forms.PictureBox();
            this.changeToCurrencyButton = new System.Windows.Forms.PictureBox();
            this.changeFromCurrencyButton = new System.Windows.Forms.PictureBox();
            this.percentTextBox = new System.Windows.Forms.TextBox();
            this.hoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.swapButton = new System.Windows.Forms.Button();
            this.topBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.saveButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            this.editSubscriptionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetHighLowButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highLowNotificationsSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.notificationsSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeToCurrencyButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeFromCurrencyButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // topBarPanel
            // 
            this.topBarPanel.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.top;
            this.topBarPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.topBarPanel.Controls.Add(this.saveButton);
            this.topBarPanel.Controls.Add(this.cancelButton);
            this.topBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topBarPanel.Location = new System.Drawing.Point(0, 0);
            this.topBarPanel.Name = "topBarPanel";
            this.topBarPanel.Size = new System.Drawing.Size(320, 44);
            this.topBarPanel.TabIndex = 0;
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.SaveButton;
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveButton.Location = new System.Drawing.Point(266, 7);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(49, 30);
            this.saveButton.TabIndex = 0;
            this.saveButton.TabStop = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = System.Drawing.Color.Transparent;
            this.cancelButton.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.CancelButton;
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cancelButton.Location = new System.Drawing.Point(5, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(60, 30);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.TabStop = false;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // editSubscriptionPanel
            // 
            this.editSubscriptionPanel.BackColor = System.Drawing.Color.Transparent;
            this.editSubscriptionPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.editSubscriptionPanel.Controls.Add(this.resetHighLowButton);
            this.editSubscriptionPanel.Controls.Add(this.pictureBox1);
            this.editSubscriptionPanel.Controls.Add(this.highLowNotificationsSlider);
            this.editSubscriptionPanel.Controls.Add(this.lowTextBox);
            this.editSubscriptionPanel.Controls.Add(this.highTextBox);
            this.editSubscriptionPanel.Controls.Add(this.notificationsSlider);
            this.editSubscriptionPanel.Controls.Add(this.changeToCurrencyButton);
            this.editSubscriptionPanel.Controls.Add(this.changeFromCurrencyButton);
            this.editSubscriptionPanel.Controls.Add(this.percentTextBox);
            this.editSubscriptionPanel.Controls.Add(this.hoursNumericUpDown);
            this.editSubscriptionPanel.Controls.Add(this.swapButton);
            this.editSubscriptionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editSubscriptionPanel.Location = new System.Drawing.Point(0, 44);
            this.editSubscriptionPanel.Name = "editSubscriptionPanel";
            this.editSubscriptionPanel.Size = new System.Drawing.Size(320, 568);
            this.editSubscriptionPanel.TabIndex = 1;
            this.editSubscriptionPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.editSubscriptionPanel_MouseMove);
            this.editSubscriptionPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.editSubscriptionPanel_MouseDown);
            // 
            // resetHighLowButton
            // 
            this.resetHighLowButton.BackColor = System.Drawing.Color.Transparent;
            this.resetHighLowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.resetHighLowButton.Image = ((System.Drawing.Image)(resources.GetObject("resetHighLowButton.Image")));
            this.resetHighLowButton.Location = new System.Drawing.Point(250, 364);
            this.resetHighLowButton.Name = "resetHighLowButton";
            this.resetHighLowButton.Size = new System.Drawing.Size(49, 30);
            this.resetHighLowButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.resetHighLowButton.TabIndex = 11;
            this.resetHighLowButton.TabStop = false;
            this.resetHighLowButton.Click += new System.EventHandler(this.resetHighLowButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(243, 94);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(100, 50);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // highLowNotificationsSlider
            // 
            this.highLowNotificationsSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.highLowNotificationsSlider.Location = new System.Drawing.Point(101, 351);
            this.highLowNotificationsSlider.Name = "highLowNotificationsSlider";
            this.highLowNotificationsSlider.Size = new System.Drawing.Size(94, 27);
            this.highLowNotificationsSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.highLowNotificationsSlider.TabIndex = 9;
            this.highLowNotificationsSlider.TabStop = false;
            this.highLowNotificationsSlider.Click += new System.EventHandler(this.highLowNotificationsSlider_Click);
            // 
            // lowTextBox
            // 
            this.lowTextBox.AcceptsReturn = true;
            this.lowTextBox.Font = new System.Drawing.Font("Trebuchet MS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lowTextBox.Location = new System.Drawing.Point(229, 327);
            this.lowTextBox.Name = "lowTextBox";
            this.lowTextBox.Size = new System.Drawing.Size(70, 31);
            this.lowTextBox.TabIndex = 8;
            this.lowTextBox.Visible = false;
            this.lowTextBox.Leave += new System.EventHandler(this.textBox_Leave);
            this.lowTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // highTextBox
            // 
            this.highTextBox.AcceptsReturn = true;
            this.highTextBox.Font = new System.Drawing.Font("Trebuchet MS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highTextBox.Location = new System.Drawing.Point(229, 299);
            this.highTextBox.Name = "highTextBox";
            this.highTextBox.Size = new System.Drawing.Size(70, 31);
            this.highTextBox.TabIndex = 7;
            this.highTextBox.Visible = false;
            this.highTextBox.Leave += new System.EventHandler(this.textBox_Leave);
            this.highTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // notificationsSlider
            // 
            this.notificationsSlider.Image = global::iCurrency_Desktop.Properties.Resources.SliderOn;
            this.notificationsSlider.Location = new System.Drawing.Point(101, 299);
            this.notificationsSlider.Name = "notificationsSlider";
            this.notificationsSlider.Size = new System.Drawing.Size(94, 27);
            this.notificationsSlider.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.notificationsSlider.TabIndex = 6;
            this.notificationsSlider.TabStop = false;
            this.notificationsSlider.Click += new System.EventHandler(this.notificationsSlider_Click);
            // 
            // changeToCurrencyButton
            // 
            this.changeToCurrencyButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.changeToCurrencyButton.Location = new System.Drawing.Point(120, 94);
            this.changeToCurrencyButton.Name = "changeToCurrencyButton";
            this.changeToCurrencyButton.Size = new System.Drawing.Size(50, 25);
            this.changeToCurrencyButton.TabIndex = 5;
            this.changeToCurrencyButton.TabStop = false;
            this.changeToCurrencyButton.Visible = false;
            this.changeToCurrencyButton.Click += new System.EventHandler(this.changeToCurrencyButton_Click);
            // 
            // changeFromCurrencyButton
            // 
            this.changeFromCurrencyButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.changeFromCurrencyButton.Location = new System.Drawing.Point(120, 50);
            this.changeFromCurrencyButton.Name = "changeFromCurrencyButton";
            this.changeFromCurrencyButton.Size = new System.Drawing.Size(50, 25);
            this.changeFromCurrencyButton.TabIndex = 5;
            this.changeFromCurrencyButton.TabStop = false;
            this.changeFromCurrencyButton.Visible = false;
            this.changeFromCurrencyButton.Click += new System.EventHandler(this.changeFromCurrencyButton_Click);
            // 
            // percentTextBox
            // 
            this.percentTextBox.AcceptsReturn = true;
            this.percentTextBox.Font = new System.Drawing.Font("Trebuchet MS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentTextBox.Location = new System.Drawing.Point(229, 185);
            this.percentTextBox.Name = "percentTextBox";
            this.percentTextBox.Size = new System.Drawing.Size(70, 31);
            this.percentTextBox.TabIndex = 4;
            this.percentTextBox.Text = "1.0";
            this.percentTextBox.Visible = false;
            this.percentTextBox.Leave += new System.EventHandler(this.textBox_Leave);
            this.percentTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // hoursNumericUpDown
            // 
            this.hoursNumericUpDown.Font = new System.Drawing.Font("Trebuchet MS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hoursNumericUpDown.Location = new System.Drawing.Point(229, 215);
            this.hoursNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.hoursNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.hoursNumericUpDown.Name = "hoursNumericUpDown";
            this.hoursNumericUpDown.Size = new System.Drawing.Size(70, 31);
            this.hoursNumericUpDown.TabIndex = 3;
            this.hoursNumericUpDown.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.hoursNumericUpDown.Visible = false;
            this.hoursNumericUpDown.Leave += new System.EventHandler(this.textBox_Leave);
            this.hoursNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hoursNumericUpDown_KeyPress);
            // 
            // swapButton
            // 
            this.swapButton.BackColor = System.Drawing.Color.Transparent;
            this.swapButton.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.Switch;
            this.swapButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.swapButton.FlatAppearance.BorderSize = 0;
            this.swapButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.swapButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.swapButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.swapButton.Location = new System.Drawing.Point(26, 74);
            this.swapButton.Name = "swapButton";
            this.swapButton.Size = new System.Drawing.Size(28, 20);
            this.swapButton.TabIndex = 2;
            this.swapButton.UseVisualStyleBackColor = false;
            this.swapButton.Click += new System.EventHandler(this.swapButton_Click);
            // 
            // AddSubscriptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 612);
            this.Controls.Add(this.editSubscriptionPanel);
            this.Controls.Add(this.topBarPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::iCurrency_Desktop.Properties.Resources.iCurrency_Desktop_Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSubscriptionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Subscription Details";
            this.topBarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.saveButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            this.editSubscriptionPanel.ResumeLayout(false);
            this.editSubscriptionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetHighLowButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highLowNotificationsSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.notificationsSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeToCurrencyButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.changeFromCurrencyButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel topBarPanel;
        private FlickerFreePanel editSubscriptionPanel;
        private System.Windows.Forms.Button swapButton;
        private System.Windows.Forms.NumericUpDown hoursNumericUpDown;
        private System.Windows.Forms.TextBox percentTextBox;
        private System.Windows.Forms.PictureBox cancelButton;
        private System.Windows.Forms.PictureBox saveButton;
        private System.Windows.Forms.PictureBox changeToCurrencyButton;
        private System.Windows.Forms.PictureBox changeFromCurrencyButton;
        private System.Windows.Forms.PictureBox notificationsSlider;
        private System.Windows.Forms.PictureBox highLowNotificationsSlider;
        private System.Windows.Forms.TextBox lowTextBox;
        private System.Windows.Forms.TextBox highTextBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox resetHighLowButton;
    }
}
