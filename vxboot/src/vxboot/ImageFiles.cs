/*
 * Lets the user pick four image files (bootloader, AIS, MKD, FPGA) and choose whether each one is
 * loaded, reading and writing them in the imagefiles section of a cIniFile handed in by the
 * caller. Load fills the controls from that section. Each browse button runs the one shared
 * OpenFileDialog for its text box, and OK writes all eight keys back before closing. The main form
 * reads the same keys when an update starts, so the key names and the True/False spelling must
 * match on both sides.
 */
using System;
using System.Windows.Forms;
using System.IO;
using IniFile;

namespace vxboot
{
    public partial class ImageFiles : Form
    {
        /// <summary>
        /// Shared with the caller: the constructor stores the object it was given, and every read
        /// and write in this form goes through it.
        /// </summary>
        cIniFile config;

        ///////////////////////////////////////////////////////////////////////
        #region ImageFiles Constructor
        public ImageFiles(cIniFile parent_config)
        {
            InitializeComponent();

            config = parent_config; 

        	// Escape clicks CancelBtn, which has no Click handler, so no value is written; Enter
        	// clicks OkBtn and so runs OkBtn_Click.
        	CancelButton=this.CancelBtn;
		    AcceptButton=this.OkBtn;
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////
        #region Form control events
        private void ImageFiles_Load(object sender, EventArgs e)
        {
            String temp_text;

            // A path is shown only when its key exists and the file is still on disk. Otherwise
            // the text box stays empty and the check box unchecked, as the designer left them, and
            // pressing OK then writes the empty text and False over the stored values. A missing
            // load flag counts as True.
            temp_text = config.ReadValue("imagefiles", "boot", null);
            if (temp_text != null)
            {
                if (File.Exists(temp_text))
                {
                    BootloaderImageSelect.Checked = (config.ReadValue("imagefiles", "loadboot", "True") == "True");
                    BootloaderImageFileName.Text = temp_text;
                }
            }

            temp_text = config.ReadValue("imagefiles", "ais", null);
            if (temp_text != null)
            {
                if (File.Exists(temp_text))
                {
                    AisImageSelect.Checked = (config.ReadValue("imagefiles", "loadais", "True") == "True");
                    AisImageFileName.Text = temp_text;
                }
            }

            temp_text = config.ReadValue("imagefiles", "mkd", null);
            if (temp_text != null)
            {
                if (File.Exists(temp_text))
                {
                    MkdImageSelect.Checked = (config.ReadValue("imagefiles", "loadmkd", "True") == "True");
                    MkdImageFileName.Text = temp_text;
                }
            }

            temp_text = config.ReadValue("imagefiles", "fpga", null);
            if (temp_text != null)
            {
                if (File.Exists(temp_text))
                {
                    FpgaImageSelect.Checked = (config.ReadValue("imagefiles", "loadfpga", "True") == "True");
                    FpgaImageFileName.Text = temp_text;
                }
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // All four paths and flags are written every time, empty paths included. bool.ToString
            // gives True or False, the exact strings that Load and the main form compare against.
            config.WriteValue("imagefiles", "boot", BootloaderImageFileName.Text);
            config.WriteValue("imagefiles", "ais", AisImageFileName.Text);
            config.WriteValue("imagefiles", "mkd", MkdImageFileName.Text);
            config.WriteValue("imagefiles", "fpga", FpgaImageFileName.Text);

            config.WriteValue("imagefiles", "loadboot", BootloaderImageSelect.Checked.ToString());
            config.WriteValue("imagefiles", "loadais", AisImageSelect.Checked.ToString());
            config.WriteValue("imagefiles", "loadmkd", MkdImageSelect.Checked.ToString());
            config.WriteValue("imagefiles", "loadfpga", FpgaImageSelect.Checked.ToString());

            this.Close();
        }

        private void AisImageFileBrowseButton_Click(object sender, EventArgs e)
        {
            // The one dialog is shared by all four buttons, so its starting file name and its
            // filter are both reset on each click; the FPGA handler uses *.dat where the others
            // use *.hex.
            this.ImageFileBrowser.FileName = this.AisImageFileName.Text;
            this.ImageFileBrowser.Filter = "Hex Files|*.hex";

            // The dialog result is ignored, and FileName is copied back to the text box whichever
            // button closed the dialog.
            this.ImageFileBrowser.ShowDialog();
            this.AisImageFileName.Text = this.ImageFileBrowser.FileName;
        }

        private void MkdImageFileBrowseButton_Click(object sender, EventArgs e)
        {
            this.ImageFileBrowser.FileName = this.MkdImageFileName.Text;
            this.ImageFileBrowser.Filter = "Hex Files|*.hex";

            this.ImageFileBrowser.ShowDialog();
            this.MkdImageFileName.Text = this.ImageFileBrowser.FileName;
        }

        private void FpgaImageFileBrowseButton_Click(object sender, EventArgs e)
        {
            this.ImageFileBrowser.FileName = this.FpgaImageFileName.Text;
            this.ImageFileBrowser.Filter = "FPGA Files|*.dat";

            this.ImageFileBrowser.ShowDialog();
            this.FpgaImageFileName.Text = this.ImageFileBrowser.FileName;
        }

        private void BootloaderImageFileBrowseButton_Click(object sender, EventArgs e)
        {
            this.ImageFileBrowser.FileName = this.BootloaderImageFileName.Text;
            this.ImageFileBrowser.Filter = "Hex Files|*.hex";

            this.ImageFileBrowser.ShowDialog();
            this.BootloaderImageFileName.Text = this.ImageFileBrowser.FileName;
        }
        #endregion

    }
}
