using System.IO;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using IniFile;
using Xunit;

namespace vxboot.tests
{
    public class FormTests
    {
        [Fact]
        public void MainWindowShowsAndSavesTheSettings()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            string[] ports = SerialPort.GetPortNames();
            File.WriteAllLines("xboot.ini", new[] { "[general_info]", "version=2.5", "[options]", "advanced=True", "high_speed=False", "port=" + ports[ports.Length - 1] });

            using (VXboot window = new VXboot())
            {
                window.Show();
                ComboBox port_select = (ComboBox)window.Controls["PortSelect"];
                CheckBox high_speed = (CheckBox)window.Controls["HighSpeedSelect"];

                Assert.Equal("AIS System Updater 2.5", window.Text);
                Assert.Equal(ports, port_select.Items.Cast<string>());
                Assert.Equal(ports[ports.Length - 1], port_select.SelectedItem);
                Assert.True(window.Controls["FileSelectButton"].Visible);
                Assert.True(high_speed.Visible);
                Assert.False(high_speed.Checked);

                high_speed.Checked = true;
                port_select.SelectedIndex = 0;
                cIniFile config = new cIniFile(Path.Combine(folder, "xboot.ini"));
                Assert.Equal("True", config.ReadValue("options", "high_speed", null));
                Assert.Equal(ports[0], config.ReadValue("options", "port", null));
            }
        }

        [Fact]
        public void ImageFilesShowsTheFilesAndOnlyOkSavesThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "xboot.ini");
            string boot = Path.Combine(folder, "boot.hex");
            string mkd = Path.Combine(folder, "mkd.hex");
            File.WriteAllText(boot, "");
            File.WriteAllText(mkd, "");
            File.WriteAllLines(path, new[] { "[imagefiles]", "boot=" + boot, "loadboot=False", "mkd=" + mkd, "ais=" + Path.Combine(folder, "gone.hex"), "loadais=True" });
            string[] saved = File.ReadAllLines(path);
            cIniFile config = new cIniFile(path);

            using (ImageFiles dialog = new ImageFiles(config))
            {
                dialog.Shown += (sender, e) => ((Button)dialog.Controls["CancelBtn"]).PerformClick();
                dialog.ShowDialog();
            }
            Assert.Equal(saved, File.ReadAllLines(path));

            using (ImageFiles dialog = new ImageFiles(config))
            {
                dialog.Show();
                Assert.Equal(boot, dialog.Controls["BootloaderImageFileName"].Text);
                Assert.False(((CheckBox)dialog.Controls["BootloaderImageSelect"]).Checked);
                Assert.Equal(mkd, dialog.Controls["MkdImageFileName"].Text);
                Assert.True(((CheckBox)dialog.Controls["MkdImageSelect"]).Checked);
                Assert.Equal("", dialog.Controls["AisImageFileName"].Text);
                Assert.False(((CheckBox)dialog.Controls["AisImageSelect"]).Checked);

                ((Button)dialog.Controls["OkBtn"]).PerformClick();
            }
            Assert.Equal(boot, config.ReadValue("imagefiles", "boot", null));
            Assert.Equal("False", config.ReadValue("imagefiles", "loadboot", null));
            Assert.Equal(mkd, config.ReadValue("imagefiles", "mkd", null));
            Assert.Equal("True", config.ReadValue("imagefiles", "loadmkd", null));
            Assert.Equal("", config.ReadValue("imagefiles", "ais", null));
            Assert.Equal("False", config.ReadValue("imagefiles", "loadais", null));
            Assert.Equal("", config.ReadValue("imagefiles", "fpga", null));
            Assert.Equal("False", config.ReadValue("imagefiles", "loadfpga", null));
        }
    }
}
