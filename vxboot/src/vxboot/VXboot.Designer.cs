namespace vxboot
{
    partial class VXboot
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label LoadingLabel;
            System.Windows.Forms.Label VerifyingLabel;
            System.Windows.Forms.Label ProgrammingLabel;
            System.Windows.Forms.Label PortSelectLabel;
            System.Windows.Forms.Label StatusLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VXboot));
            this.XloadProgress = new System.Windows.Forms.ProgressBar();
            this.VerifyProgress = new System.Windows.Forms.ProgressBar();
            this.ProgramProgress = new System.Windows.Forms.ProgressBar();
            this.PortSelect = new System.Windows.Forms.ComboBox();
            this.ProgressBars = new System.Windows.Forms.Panel();
            this.StatusText = new System.Windows.Forms.Label();
            this.HighSpeedSelect = new System.Windows.Forms.CheckBox();
            this.StartButton = new System.Windows.Forms.Button();
            this.FileSelectButton = new System.Windows.Forms.Button();
            this.ProgressTimer = new System.Windows.Forms.Timer(this.components);
            LoadingLabel = new System.Windows.Forms.Label();
            VerifyingLabel = new System.Windows.Forms.Label();
            ProgrammingLabel = new System.Windows.Forms.Label();
            PortSelectLabel = new System.Windows.Forms.Label();
            StatusLabel = new System.Windows.Forms.Label();
            this.ProgressBars.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadingLabel
            // 
            LoadingLabel.AutoSize = true;
            LoadingLabel.Location = new System.Drawing.Point(19, 24);
            LoadingLabel.Name = "LoadingLabel";
            LoadingLabel.Size = new System.Drawing.Size(34, 13);
            LoadingLabel.TabIndex = 3;
            LoadingLabel.Text = "Load:";
            // 
            // VerifyingLabel
            // 
            VerifyingLabel.AutoSize = true;
            VerifyingLabel.Location = new System.Drawing.Point(5, 45);
            VerifyingLabel.Name = "VerifyingLabel";
            VerifyingLabel.Size = new System.Drawing.Size(48, 13);
            VerifyingLabel.TabIndex = 4;
            VerifyingLabel.Text = "Validate:";
            // 
            // ProgrammingLabel
            // 
            ProgrammingLabel.AutoSize = true;
            ProgrammingLabel.Location = new System.Drawing.Point(4, 66);
            ProgrammingLabel.Name = "ProgrammingLabel";
            ProgrammingLabel.Size = new System.Drawing.Size(49, 13);
            ProgrammingLabel.TabIndex = 5;
            ProgrammingLabel.Text = "Program:";
            // 
            // PortSelectLabel
            // 
            PortSelectLabel.AutoSize = true;
            PortSelectLabel.Location = new System.Drawing.Point(36, 11);
            PortSelectLabel.Name = "PortSelectLabel";
            PortSelectLabel.Size = new System.Drawing.Size(29, 13);
            PortSelectLabel.TabIndex = 7;
            PortSelectLabel.Text = "Port:";
            // 
            // StatusLabel
            // 
            StatusLabel.AutoSize = true;
            StatusLabel.Location = new System.Drawing.Point(13, 3);
            StatusLabel.Name = "StatusLabel";
            StatusLabel.Size = new System.Drawing.Size(40, 13);
            StatusLabel.TabIndex = 7;
            StatusLabel.Text = "Status:";
            // 
            // XloadProgress
            // 
            this.XloadProgress.Location = new System.Drawing.Point(54, 24);
            this.XloadProgress.Name = "XloadProgress";
            this.XloadProgress.Size = new System.Drawing.Size(216, 15);
            this.XloadProgress.Step = 1;
            this.XloadProgress.TabIndex = 0;
            // 
            // VerifyProgress
            // 
            this.VerifyProgress.Location = new System.Drawing.Point(54, 45);
            this.VerifyProgress.Name = "VerifyProgress";
            this.VerifyProgress.Size = new System.Drawing.Size(216, 15);
            this.VerifyProgress.Step = 1;
            this.VerifyProgress.TabIndex = 1;
            // 
            // ProgramProgress
            // 
            this.ProgramProgress.Location = new System.Drawing.Point(54, 66);
            this.ProgramProgress.Name = "ProgramProgress";
            this.ProgramProgress.Size = new System.Drawing.Size(216, 15);
            this.ProgramProgress.Step = 1;
            this.ProgramProgress.TabIndex = 2;
            // 
            // PortSelect
            // 
            this.PortSelect.FormattingEnabled = true;
            this.PortSelect.Location = new System.Drawing.Point(66, 8);
            this.PortSelect.Name = "PortSelect";
            this.PortSelect.Size = new System.Drawing.Size(69, 21);
            this.PortSelect.TabIndex = 6;
            this.PortSelect.SelectedIndexChanged += new System.EventHandler(this.PortSelect_SelectedIndexChanged);
            // 
            // ProgressBars
            // 
            this.ProgressBars.Controls.Add(StatusLabel);
            this.ProgressBars.Controls.Add(this.StatusText);
            this.ProgressBars.Controls.Add(ProgrammingLabel);
            this.ProgressBars.Controls.Add(VerifyingLabel);
            this.ProgressBars.Controls.Add(LoadingLabel);
            this.ProgressBars.Controls.Add(this.ProgramProgress);
            this.ProgressBars.Controls.Add(this.VerifyProgress);
            this.ProgressBars.Controls.Add(this.XloadProgress);
            this.ProgressBars.Location = new System.Drawing.Point(12, 35);
            this.ProgressBars.Name = "ProgressBars";
            this.ProgressBars.Size = new System.Drawing.Size(270, 86);
            this.ProgressBars.TabIndex = 8;
            // 
            // StatusText
            // 
            this.StatusText.AutoSize = true;
            this.StatusText.Location = new System.Drawing.Point(59, 3);
            this.StatusText.MaximumSize = new System.Drawing.Size(290, 0);
            this.StatusText.MinimumSize = new System.Drawing.Size(210, 0);
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(210, 13);
            this.StatusText.TabIndex = 6;
            this.StatusText.Text = "Idle";
            // 
            // HighSpeedSelect
            // 
            this.HighSpeedSelect.AutoSize = true;
            this.HighSpeedSelect.Checked = true;
            this.HighSpeedSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HighSpeedSelect.Location = new System.Drawing.Point(159, 10);
            this.HighSpeedSelect.Name = "HighSpeedSelect";
            this.HighSpeedSelect.Size = new System.Drawing.Size(123, 17);
            this.HighSpeedSelect.TabIndex = 9;
            this.HighSpeedSelect.Text = "Use high speed load";
            this.HighSpeedSelect.UseVisualStyleBackColor = true;
            this.HighSpeedSelect.Visible = false;
            this.HighSpeedSelect.CheckedChanged += new System.EventHandler(this.HighSpeedSelect_CheckedChanged);
            // 
            // StartButton
            // 
            this.StartButton.BackColor = System.Drawing.Color.LimeGreen;
            this.StartButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartButton.Location = new System.Drawing.Point(293, 35);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(96, 86);
            this.StartButton.TabIndex = 10;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = false;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // FileSelectButton
            // 
            this.FileSelectButton.Location = new System.Drawing.Point(293, 6);
            this.FileSelectButton.Name = "FileSelectButton";
            this.FileSelectButton.Size = new System.Drawing.Size(96, 23);
            this.FileSelectButton.TabIndex = 11;
            this.FileSelectButton.Text = "Files...";
            this.FileSelectButton.UseVisualStyleBackColor = true;
            this.FileSelectButton.Visible = false;
            this.FileSelectButton.Click += new System.EventHandler(this.FileSelectButton_Click);
            // 
            // ProgressTimer
            // 
            this.ProgressTimer.Interval = 1000;
            this.ProgressTimer.Tick += new System.EventHandler(this.ProgressTimer_Tick);
            // 
            // VXboot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 129);
            this.Controls.Add(this.FileSelectButton);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.HighSpeedSelect);
            this.Controls.Add(this.ProgressBars);
            this.Controls.Add(PortSelectLabel);
            this.Controls.Add(this.PortSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "VXboot";
            this.Text = "AIS System Updater";
            this.Load += new System.EventHandler(this.VXboot_Load);
            this.ProgressBars.ResumeLayout(false);
            this.ProgressBars.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar XloadProgress;
        private System.Windows.Forms.ProgressBar VerifyProgress;
        private System.Windows.Forms.ProgressBar ProgramProgress;
        private System.Windows.Forms.ComboBox PortSelect;
        private System.Windows.Forms.Panel ProgressBars;
        private System.Windows.Forms.Label StatusText;
        private System.Windows.Forms.CheckBox HighSpeedSelect;
        private System.Windows.Forms.Button StartButton;
        private System.Windows.Forms.Button FileSelectButton;
        private System.Windows.Forms.Timer ProgressTimer;
    }
}
