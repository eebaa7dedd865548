namespace vxboot
{
    partial class ImageFiles
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageFiles));
            this.AisImageSelect = new System.Windows.Forms.CheckBox();
            this.MkdImageSelect = new System.Windows.Forms.CheckBox();
            this.FpgaImageSelect = new System.Windows.Forms.CheckBox();
            this.AisImageFileName = new System.Windows.Forms.TextBox();
            this.MkdImageFileName = new System.Windows.Forms.TextBox();
            this.FpgaImageFileName = new System.Windows.Forms.TextBox();
            this.AisImageFileBrowseButton = new System.Windows.Forms.Button();
            this.MkdImageFileBrowseButton = new System.Windows.Forms.Button();
            this.FpgaImageFileBrowseButton = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.ImageFileBrowser = new System.Windows.Forms.OpenFileDialog();
            this.BootloaderImageFileBrowseButton = new System.Windows.Forms.Button();
            this.BootloaderImageFileName = new System.Windows.Forms.TextBox();
            this.BootloaderImageSelect = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // AisImageSelect
            // 
            this.AisImageSelect.AutoSize = true;
            this.AisImageSelect.Location = new System.Drawing.Point(11, 38);
            this.AisImageSelect.Name = "AisImageSelect";
            this.AisImageSelect.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.AisImageSelect.Size = new System.Drawing.Size(75, 17);
            this.AisImageSelect.TabIndex = 0;
            this.AisImageSelect.Text = "AIS Image";
            this.AisImageSelect.UseVisualStyleBackColor = true;
            // 
            // MkdImageSelect
            // 
            this.MkdImageSelect.AutoSize = true;
            this.MkdImageSelect.Location = new System.Drawing.Point(4, 61);
            this.MkdImageSelect.Name = "MkdImageSelect";
            this.MkdImageSelect.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.MkdImageSelect.Size = new System.Drawing.Size(82, 17);
            this.MkdImageSelect.TabIndex = 1;
            this.MkdImageSelect.Text = "MKD Image";
            this.MkdImageSelect.UseVisualStyleBackColor = true;
            // 
            // FpgaImageSelect
            // 
            this.FpgaImageSelect.AutoSize = true;
            this.FpgaImageSelect.Location = new System.Drawing.Point(0, 84);
            this.FpgaImageSelect.Name = "FpgaImageSelect";
            this.FpgaImageSelect.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.FpgaImageSelect.Size = new System.Drawing.Size(86, 17);
            this.FpgaImageSelect.TabIndex = 2;
            this.FpgaImageSelect.Text = "FPGA Image";
            this.FpgaImageSelect.UseVisualStyleBackColor = true;
            // 
            // AisImageFileName
            // 
            this.AisImageFileName.Location = new System.Drawing.Point(92, 35);
            this.AisImageFileName.Name = "AisImageFileName";
            this.AisImageFileName.Size = new System.Drawing.Size(353, 20);
            this.AisImageFileName.TabIndex = 3;
            // 
            // MkdImageFileName
            // 
            this.MkdImageFileName.Location = new System.Drawing.Point(92, 58);
            this.MkdImageFileName.Name = "MkdImageFileName";
            this.MkdImageFileName.Size = new System.Drawing.Size(353, 20);
            this.MkdImageFileName.TabIndex = 4;
            // 
            // FpgaImageFileName
            // 
            this.FpgaImageFileName.Location = new System.Drawing.Point(92, 81);
            this.FpgaImageFileName.Name = "FpgaImageFileName";
            this.FpgaImageFileName.Size = new System.Drawing.Size(353, 20);
            this.FpgaImageFileName.TabIndex = 5;
            // 
            // AisImageFileBrowseButton
            // 
            this.AisImageFileBrowseButton.Location = new System.Drawing.Point(451, 34);
            this.AisImageFileBrowseButton.Name = "AisImageFileBrowseButton";
            this.AisImageFileBrowseButton.Size = new System.Drawing.Size(26, 23);
            this.AisImageFileBrowseButton.TabIndex = 6;
            this.AisImageFileBrowseButton.Text = "...";
            this.AisImageFileBrowseButton.UseVisualStyleBackColor = true;
            this.AisImageFileBrowseButton.Click += new System.EventHandler(this.AisImageFileBrowseButton_Click);
            // 
            // MkdImageFileBrowseButton
            // 
            this.MkdImageFileBrowseButton.Location = new System.Drawing.Point(451, 56);
            this.MkdImageFileBrowseButton.Name = "MkdImageFileBrowseButton";
            this.MkdImageFileBrowseButton.Size = new System.Drawing.Size(26, 23);
            this.MkdImageFileBrowseButton.TabIndex = 7;
            this.MkdImageFileBrowseButton.Text = "...";
            this.MkdImageFileBrowseButton.UseVisualStyleBackColor = true;
            this.MkdImageFileBrowseButton.Click += new System.EventHandler(this.MkdImageFileBrowseButton_Click);
            // 
            // FpgaImageFileBrowseButton
            // 
            this.FpgaImageFileBrowseButton.Location = new System.Drawing.Point(451, 79);
            this.FpgaImageFileBrowseButton.Name = "FpgaImageFileBrowseButton";
            this.FpgaImageFileBrowseButton.Size = new System.Drawing.Size(26, 23);
            this.FpgaImageFileBrowseButton.TabIndex = 8;
            this.FpgaImageFileBrowseButton.Text = "...";
            this.FpgaImageFileBrowseButton.UseVisualStyleBackColor = true;
            this.FpgaImageFileBrowseButton.Click += new System.EventHandler(this.FpgaImageFileBrowseButton_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(321, 107);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 9;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(402, 108);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 10;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ImageFileBrowser
            // 
            this.ImageFileBrowser.Filter = "Hex Files|*.hex";
            this.ImageFileBrowser.Title = "Image File Select";
            // 
            // BootloaderImageFileBrowseButton
            // 
            this.BootloaderImageFileBrowseButton.Location = new System.Drawing.Point(451, 11);
            this.BootloaderImageFileBrowseButton.Name = "BootloaderImageFileBrowseButton";
            this.BootloaderImageFileBrowseButton.Size = new System.Drawing.Size(26, 23);
            this.BootloaderImageFileBrowseButton.TabIndex = 13;
            this.BootloaderImageFileBrowseButton.Text = "...";
            this.BootloaderImageFileBrowseButton.UseVisualStyleBackColor = true;
            this.BootloaderImageFileBrowseButton.Click += new System.EventHandler(this.BootloaderImageFileBrowseButton_Click);
            // 
            // BootloaderImageFileName
            // 
            this.BootloaderImageFileName.Location = new System.Drawing.Point(92, 12);
            this.BootloaderImageFileName.Name = "BootloaderImageFileName";
            this.BootloaderImageFileName.Size = new System.Drawing.Size(353, 20);
            this.BootloaderImageFileName.TabIndex = 12;
            // 
            // BootloaderImageSelect
            // 
            this.BootloaderImageSelect.AutoSize = true;
            this.BootloaderImageSelect.Location = new System.Drawing.Point(9, 15);
            this.BootloaderImageSelect.Name = "BootloaderImageSelect";
            this.BootloaderImageSelect.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.BootloaderImageSelect.Size = new System.Drawing.Size(77, 17);
            this.BootloaderImageSelect.TabIndex = 11;
            this.BootloaderImageSelect.Text = "Bootloader";
            this.BootloaderImageSelect.UseVisualStyleBackColor = true;
            // 
            // ImageFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 143);
            this.Controls.Add(this.BootloaderImageFileBrowseButton);
            this.Controls.Add(this.BootloaderImageFileName);
            this.Controls.Add(this.BootloaderImageSelect);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.FpgaImageFileBrowseButton);
            this.Controls.Add(this.MkdImageFileBrowseButton);
            this.Controls.Add(this.AisImageFileBrowseButton);
            this.Controls.Add(this.FpgaImageFileName);
            this.Controls.Add(this.MkdImageFileName);
            this.Controls.Add(this.AisImageFileName);
            this.Controls.Add(this.FpgaImageSelect);
            this.Controls.Add(this.MkdImageSelect);
            this.Controls.Add(this.AisImageSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ImageFiles";
            this.Text = "Image Files";
            this.Load += new System.EventHandler(this.ImageFiles_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox AisImageSelect;
        private System.Windows.Forms.CheckBox MkdImageSelect;
        private System.Windows.Forms.CheckBox FpgaImageSelect;
        private System.Windows.Forms.TextBox AisImageFileName;
        private System.Windows.Forms.TextBox MkdImageFileName;
        private System.Windows.Forms.TextBox FpgaImageFileName;
        private System.Windows.Forms.Button AisImageFileBrowseButton;
        private System.Windows.Forms.Button MkdImageFileBrowseButton;
        private System.Windows.Forms.Button FpgaImageFileBrowseButton;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.OpenFileDialog ImageFileBrowser;
        private System.Windows.Forms.Button BootloaderImageFileBrowseButton;
        private System.Windows.Forms.TextBox BootloaderImageFileName;
        private System.Windows.Forms.CheckBox BootloaderImageSelect;
    }
}
