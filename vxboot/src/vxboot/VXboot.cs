/*
 * Main window of an updater that sends image files to a target over a serial port. Load opens
 * xboot.ini in the working directory, fills the port list and restores the options from it. Every
 * later change to the port or the speed option is written straight back to the file. Start reads
 * the image selections saved by ImageFiles, builds a cUpdateManager with them and starts it. A
 * one-second timer then polls the manager's progress and status until it reports COMPLETE or
 * ERROR, and the controls are enabled again.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using IniFile;

namespace vxboot
{
    public partial class VXboot : Form
    {
        private string config_path;
        /// <summary>
        /// Created in Load and used by every handler and by version, so none of them may run before
        /// Load.
        /// </summary>
        private cIniFile config;
        /// <summary>
        /// Replaced on each Start; ProgressTimer_Tick reads whichever instance was made last.
        /// </summary>
        private cUpdateManager updater;

        ///////////////////////////////////////////////////////////////////////
        #region VXboot Constructor
        public VXboot()
        {
            InitializeComponent();
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////
        #region Form control events
        private void VXboot_Load(object sender, EventArgs e)
        {
            // Initialize the config file
            config_path = System.IO.Directory.GetCurrentDirectory() + @"\xboot.ini";
            // config must exist before the title and the port list are set up, because version
            // reads it and selecting a port below raises PortSelect_SelectedIndexChanged, which
            // writes to it.
            config = new cIniFile(config_path);

            // Update the form title with our version info
            this.Text += " " + this.version;

            // Update the window setup based on the ini file data
            String previous_port = config.ReadValue("options", "port", null);
            // With saved port COM3 and ports COM1 and COM3 present, both are listed and COM3 is
            // selected. If the saved port is absent, the first listed port is chosen instead.
            // Either selection writes the port back to the ini file.
            String[] port_names = System.IO.Ports.SerialPort.GetPortNames();

            foreach (String port in port_names)
            {
                this.PortSelect.Items.Add(port);

                if (port == previous_port)
                    this.PortSelect.SelectedItem = port;
            }

            // If no port is selected on the ini file, do it now
            if ((this.PortSelect.SelectedItem == null) && (this.PortSelect.Items.Count > 0))
                this.PortSelect.SelectedIndex = 0;

            // Setup for the advanced options
            if (config.ReadValue("options", "advanced", "False") == "True")
            {
                FileSelectButton.Visible = true;
                HighSpeedSelect.Visible = true;
            }

            // Assigning Checked raises HighSpeedSelect_CheckedChanged only when the value differs
            // from the designer's checked default, so a stored False is written back once here.
            HighSpeedSelect.Checked = (config.ReadValue("options", "high_speed", "True") == "True");
        }

        private void HighSpeedSelect_CheckedChanged(object sender, EventArgs e)
        {
            config.WriteValue("options", "high_speed", HighSpeedSelect.Checked.ToString());
        }

        private void PortSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            String port = (String)PortSelect.SelectedItem;

            // SelectedItem is null when nothing is selected, and the saved port is then left as it
            // was.
            if (port != null)
                config.WriteValue("options", "port", port);
        }

        private void FileSelectButton_Click(object sender, EventArgs e)
        {
            // Shown modally, so the image keys it writes to the shared config are in place before
            // the main form can be used again.
            ImageFiles image_form = new ImageFiles(config);

            image_form.ShowDialog();
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            // Controls that change saved settings or start a second run stay disabled until the
            // timer sees COMPLETE or ERROR.
            FileSelectButton.Enabled = false;
            StartButton.Enabled = false;
            HighSpeedSelect.Enabled = false;
            PortSelect.Enabled = false;

            // Check that each of the selected file exist
            String boot_file = null, ais_file = null, mkd_file = null, fpga_file = null;

            // For each image, a cleared load flag or a stored path whose file no longer exists
            // leaves its variable null. A missing flag counts as True.
            if (config.ReadValue("imagefiles", "loadboot", "True") == "True")
            {
                boot_file = config.ReadValue("imagefiles", "boot", null);

                if ((boot_file != null) && (!File.Exists(boot_file)))
                    boot_file = null;
            }

            if (config.ReadValue("imagefiles", "loadais", "True") == "True")
            {
                ais_file = config.ReadValue("imagefiles", "ais", null);

                if ((ais_file != null) && (!File.Exists(ais_file)))
                    ais_file = null;
            }

            if (config.ReadValue("imagefiles", "loadmkd", "True") == "True")
            {
                mkd_file = config.ReadValue("imagefiles", "mkd", null);

                if ((mkd_file != null) && (!File.Exists(mkd_file)))
                    mkd_file = null;
            }

            if (config.ReadValue("imagefiles", "loadfpga", "True") == "True")
            {
                fpga_file = config.ReadValue("imagefiles", "fpga", null);

                if ((fpga_file != null) && (!File.Exists(fpga_file)))
                    fpga_file = null;
            }
            
            // PortSelect.SelectedItem is null when no serial port was found.
            updater = new cUpdateManager(boot_file, ais_file, mkd_file, fpga_file, HighSpeedSelect.Checked, (string)PortSelect.SelectedItem);

            ProgressTimer.Start();
            updater.start();
        }
        
        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, left
            // here at the default 0..100, so the manager's progress values must stay in that
            // range.
            XloadProgress.Value = updater.load_progress;
            VerifyProgress.Value = updater.validate_progress;
            ProgramProgress.Value = updater.program_progress;

            switch (updater.status)
            {
                case cUpdateManager.eStatus.CONNECTING:
                    StatusText.Text = "Waiting for target to boot";
                    break;

                case cUpdateManager.eStatus.LOADING:
                    StatusText.Text = "Loading " + updater.current_image;
                    break;

                case cUpdateManager.eStatus.VALIDATING:
                    StatusText.Text = "Validating " + updater.current_image;
                    break;

                case cUpdateManager.eStatus.PROGRAMMING:
                    StatusText.Text = "Programming " + updater.current_image;
                    break;

                case cUpdateManager.eStatus.COMPLETE:
                    StatusText.Text = "Complete";
                    // The timer is stopped before the modal message box, because ticks keep firing
                    // while it is open and would show the message again.
                    ProgressTimer.Stop();
                    MessageBox.Show("Software update complete", this.Text);
                    FileSelectButton.Enabled = true;
                    StartButton.Enabled = true;
                    HighSpeedSelect.Enabled = true;
                    PortSelect.Enabled = true;
                    break;

                case cUpdateManager.eStatus.ERROR:
                    StatusText.Text = "Error";
                    ProgressTimer.Stop();
                    MessageBox.Show("Software update error", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    FileSelectButton.Enabled = true;
                    StartButton.Enabled = true;
                    HighSpeedSelect.Enabled = true;
                    PortSelect.Enabled = true;
                    break;

                default:
                    break;
            }
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////
        #region Program version info
        public String version
        {
            get
            {
                // Null when the key is missing, which leaves the title with only a trailing space.
                // Reading it before Load has created config throws.
                return config.ReadValue("general_info", "version", null);
            }
        }
        #endregion

    }
}
