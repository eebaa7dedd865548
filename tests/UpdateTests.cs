using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using xmodem;
using Xunit;

namespace vxboot.tests
{
    public class UpdateTests
    {
        // Intel HEX data records of 16 bytes each and the end record; break spoils one checksum.
        private static byte[] HexImage(int records, bool broken)
        {
            StringBuilder text = new StringBuilder();
            for (int record = 0; record < records; record++)
            {
                int sum = 16 + (record * 16 >> 8) + (record * 16 & 0xFF);
                text.AppendFormat(":10{0:X4}00", record * 16);
                for (int i = 0; i < 16; i++)
                {
                    text.AppendFormat("{0:X2}", (record + i) & 0xFF);
                    sum += (record + i) & 0xFF;
                }
                text.AppendFormat("{0:X2}\r\n", (-sum + (broken && record == 5 ? 1 : 0)) & 0xFF);
            }
            text.Append(":00000001FF\r\n");
            return Encoding.ASCII.GetBytes(text.ToString());
        }

        private static cUpdateManager.eStatus Finish(cUpdateManager updater)
        {
            // A board that stops answering fails the test after two minutes instead of hanging it.
            for (int waited = 0; (waited < 1200) && (updater.status != cUpdateManager.eStatus.COMPLETE) && (updater.status != cUpdateManager.eStatus.ERROR); waited++)
                Thread.Sleep(100);
            // The worker sends "exit" and closes the port after it sets the status.
            Thread.Sleep(1000);
            return updater.status;
        }

        private static cXmodem1KSend.eStatus Sent(cXmodem1KSend sender)
        {
            // A sender whose thread died stays INPROGRESS: the test fails after a minute instead.
            for (int waited = 0; (waited < 6000) && (sender.status == cXmodem1KSend.eStatus.INPROGRESS); waited++)
                Thread.Sleep(10);
            return sender.status;
        }

        [Fact]
        public void UpdateProgramsEveryImage()
        {
            using (cBoardLink link = new cBoardLink(true))
            {
                byte[] fpga_image = new byte[3000];
                new Random(1).NextBytes(fpga_image);
                fpga_image[fpga_image.Length - 1] = 0x55;
                string boot = link.WriteFile("boot.hex", HexImage(10, false));
                string mkd = link.WriteFile("mkd.hex", HexImage(70, false));
                string ais = link.WriteFile("ais.hex", HexImage(30, false));
                string fpga = link.WriteFile("fpga.dat", fpga_image);

                cUpdateManager updater = new cUpdateManager(boot, ais, mkd, fpga, true, link.host_port);
                updater.start();

                Assert.Equal(cUpdateManager.eStatus.COMPLETE, Finish(updater));
                Assert.Equal(File.ReadAllBytes(boot), File.ReadAllBytes(Path.Combine(link.image_folder, "boot")));
                Assert.Equal(File.ReadAllBytes(mkd), File.ReadAllBytes(Path.Combine(link.image_folder, "mkd")));
                Assert.Equal(File.ReadAllBytes(ais), File.ReadAllBytes(Path.Combine(link.image_folder, "dsp")));
                Assert.Equal(fpga_image, File.ReadAllBytes(Path.Combine(link.image_folder, "fpga")));
            }
        }

        [Fact]
        public void UpdateStopsOnABrokenHexImage()
        {
            using (cBoardLink link = new cBoardLink(true))
            {
                string mkd = link.WriteFile("mkd.hex", HexImage(10, true));
                string ais = link.WriteFile("ais.hex", HexImage(10, false));

                cUpdateManager updater = new cUpdateManager(null, ais, mkd, "", false, link.host_port);
                updater.start();

                Assert.Equal(cUpdateManager.eStatus.ERROR, Finish(updater));
                Assert.False(Directory.Exists(link.image_folder) && Directory.GetFiles(link.image_folder).Length > 0);
            }
        }

        [Fact]
        public void UpdateEndsInErrorWhenThePortGoesAway()
        {
            using (cBoardLink link = new cBoardLink(true))
            {
                string mkd = link.WriteFile("mkd.hex", HexImage(3000, false));

                cUpdateManager updater = new cUpdateManager(null, null, mkd, null, false, link.host_port);
                updater.start();
                // Once the sender has the port, the port's name goes away, as when a USB adapter
                // is pulled: the port cannot open again after the load.
                while (updater.load_progress == 0)
                    Thread.Sleep(1);
                File.Delete(link.host_port);

                Assert.Equal(cUpdateManager.eStatus.ERROR, Finish(updater));
            }
        }

        [Fact]
        public void XmodemSendsTheFileWhole()
        {
            using (cBoardLink link = new cBoardLink(true))
            using (SerialPort port = new SerialPort(link.host_port, 38400))
            {
                string mkd = link.WriteFile("mkd.hex", HexImage(100, false));
                port.ReadTimeout = 5000;
                port.Open();
                port.WriteLine("[[XbOOt]]");
                port.WriteLine("xload");
                port.Close();

                cXmodem1KSend sender = new cXmodem1KSend(mkd, link.host_port, 38400, Parity.None, 8, StopBits.One, Handshake.None);
                sender.start();
                Assert.Equal(cXmodem1KSend.eStatus.COMPLETE, Sent(sender));
                Assert.Equal(100, sender.progress);

                port.Open();
                port.DiscardInBuffer();
                port.WriteLine("progmkd");
                port.ReadTo("\rOK");
                Assert.Equal(File.ReadAllBytes(mkd), File.ReadAllBytes(Path.Combine(link.image_folder, "mkd")));
            }
        }

        [Fact]
        public void XmodemReportsWhatCannotOpen()
        {
            string file = Path.GetTempFileName();
            cXmodem1KSend sender = new cXmodem1KSend(file, "/dev/no-such-port", 38400, Parity.None, 8, StopBits.One, Handshake.None);
            sender.start();
            Assert.Equal(cXmodem1KSend.eStatus.PORT_ERROR, Sent(sender));

            using (cBoardLink link = new cBoardLink(false))
            {
                File.Delete(file);
                sender = new cXmodem1KSend(file, link.host_port, 38400, Parity.None, 8, StopBits.One, Handshake.None);
                sender.start();
                Assert.Equal(cXmodem1KSend.eStatus.FILE_ERROR, Sent(sender));
            }
        }
    }
}
