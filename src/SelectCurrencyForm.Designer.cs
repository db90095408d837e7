namespace iCurrency_Desktop
{
    partial class SelectCurrencyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCurrencyForm));
            this.currenciesListPanel = new System.Windows.Forms.Panel();
            this.mainScrollBar = new System.Windows.Forms.VScrollBar();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.topBarPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.PictureBox();
            this.SearchBox = new System.Windows.Forms.PictureBox();
            this.currenciesListPanel.SuspendLayout();
            this.topBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchBox)).BeginInit();
            this.SuspendLayout();
            // 
            // currenciesListPanel
            // 
            this.currenciesListPanel.BackColor = System.Drawing.Color.Transparent;
            this.currenciesListPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.currenciesListPanel.Controls.Add(this.mainScrollBar);
            this.currenciesListPanel.Location = new System.Drawing.Point(0, 44);
            this.currenciesListPanel.Name = "currenciesListPanel";
            this.currenciesListPanel.Size = new System.Drawing.Size(337, 416);
            this.currenciesListPanel.TabIndex = 1;
            this.currenciesListPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.currenciesListPanel_Paint);
            this.currenciesListPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.currenciesListPanel_MouseMove);
            this.currenciesListPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.currenciesListPanel_MouseClick);
            // 
            // mainScrollBar
            // 
            this.mainScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.mainScrollBar.LargeChange = 352;
            this.mainScrollBar.Location = new System.Drawing.Point(320, 0);
            this.mainScrollBar.Maximum = 1000;
            this.mainScrollBar.Name = "mainScrollBar";
            this.mainScrollBar.Size = new System.Drawing.Size(17, 416);
            this.mainScrollBar.SmallChange = 176;
            this.mainScrollBar.TabIndex = 3;
            this.mainScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.mainScrollBar_Scroll);
            // 
            // searchTextBox
            // 
            this.searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.searchTextBox.Location = new System.Drawing.Point(157, 12);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(100, 13);
            this.searchTextBox.TabIndex = 4;
            this.searchTextBox.Visible = false;
            this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            this.searchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBox_KeyPress);
            // 
            // topBarPanel
            // 
            this.topBarPanel.BackgroundImage = global::iCurrency_Desktop.Properties.Resources.top;
            this.topBarPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.topBarPanel.Controls.Add(this.cancelButton);
            this.topBarPanel.Controls.Add(this.searchTextBox);
            this.topBarPanel.Controls.Add(this.SearchBox);
            this.topBarPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topBarPanel.Location = new System.Drawing.Point(0, 0);
            this.topBarPanel.Name = "topBarPanel";
            this.topBarPanel.Size = new System.Drawing.Size(337, 44);
            this.topBarPanel.TabIndex = 0;
            this.topBarPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.topBarPanel_Paint);
            this.topBarPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.topBarPanel_MouseClick);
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
            // SearchBox
            // 
            this.SearchBox.BackColor = System.Drawing.Color.Transparent;
            this.SearchBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SearchBox.BackgroundImage")));
            this.SearchBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SearchBox.Location = new System.Drawing.Point(71, 0);
            this.SearchBox.Name = "SearchBox";
            this.SearchBox.Size = new System.Drawing.Size(266, 37);
            this.SearchBox.TabIndex = 1;
            this.SearchBox.TabStop = false;
            this.SearchBox.Visible = false;
            this.SearchBox.MouseLeave += new System.EventHandler(this.SearchBox_MouseLeave);
            this.SearchBox.MouseEnter += new System.EventHandler(this.SearchBox_MouseEnter);
            // 
            // SelectCurrencyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(337, 460);
            this.Controls.Add(this.currenciesListPanel);
            this.Controls.Add(this.topBarPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::iCurrency_Desktop.Properties.Resources.iCurrency_Desktop_Icon;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCurrencyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Currency";
            this.Load += new System.EventHandler(this.SelectCurrencyForm_Load);
            this.Shown += new System.EventHandler(this.SelectCurrencyForm_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SelectCurrencyForm_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectCurrencyForm_KeyDown);
            this.currenciesListPanel.ResumeLayout(false);
            this.topBarPanel.ResumeLayout(false);
            this.topBarPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchBox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel topBarPanel;
        private System.Windows.Forms.Panel currenciesListPanel;
        private System.Windows.Forms.PictureBox cancelButton;
        private System.Windows.Forms.VScrollBar mainScrollBar;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.PictureBox SearchBox;
    }
}
