/*
 * Drives a serial boot-loader session that installs up to four image files on a device, one after
 * another, on a background thread. start() runs updater(), which opens the port at 38400 baud and
 * enters the boot loader through xboot(). It then installs the boot, MKD, AIS and FPGA images in
 * that order, and stops at the first failure. Each image goes through update_image(), which loads,
 * validates and then programs it. All steps share the static port and the LookFor() prompt
 * matcher, and the status and progress properties report progress to another thread while the
 * update runs.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace vxboot
{
    class cUpdateManager
    {
        /// <summary>
        /// IDLE is the first member and so has the value 0. update_status therefore reads IDLE
        /// until updater() sets it to CONNECTING.
        /// </summary>
        public enum eStatus { IDLE, CONNECTING, LOADING, VALIDATING, PROGRAMMING, COMPLETE, ERROR };

        private String bootimage;
        private String aisimage;
        private String mkdimage;
        private String fpgaimage;
        private bool fast_load;
        private String portname;
        private Thread update_thread;
        /// <summary>
        /// Written by the updater thread and read through status and current_image from the
        /// caller's thread.
        /// </summary>
        private volatile eStatus update_status;
        private volatile string short_filename;

        private int validate_percent;
        private int program_percent;
        
        /// <summary>
        /// A new sender is created for each xload(), so load_progress starts again for every image.
        /// It reads 0 before the first load.
        /// </summary>
        private xmodem.cXmodem1KSend xmodem_sender;

        private bool updater_started;

        /// <summary>
        /// Static so that the static LookFor() can read from it. All instances share this one port.
        /// </summary>
        private static SerialPort port;

        public eStatus status { get { return update_status; } }

        public string current_image { get { return short_filename; } }
        
        public int load_progress
          { get { int result = 0; if (xmodem_sender != null) result = xmodem_sender.progress; return result; } }
        public int validate_progress
          { get { return validate_percent; } }
        public int program_progress
          { get { return program_percent; } }

        public cUpdateManager(String bootfile, String aisfile, String mkdfile, String fpgafile, bool high_speed, String port)
        {
            bootimage = bootfile;
            aisimage = aisfile;
            mkdimage  = mkdfile;
            fpgaimage = fpgafile;
            fast_load = high_speed;
            portname  = port;
        }

        /// <summary>
        /// Blocks finalization until the updater thread has finished.
        /// </summary>
        ~cUpdateManager()
        {
            while ((update_thread != null) && update_thread.IsAlive)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Ignores a second call while an update is running. updater() clears the flag at its end,
        /// so the same instance can run again afterwards.
        /// </summary>
        public void start()
        {
            if (!updater_started)
            {
                updater_started = true;
                update_thread = new Thread(updater);
                update_thread.Start();
            }
        }

        private void updater()
        {
            bool update_ok = true;

            try
            {
                port = new SerialPort();
                port.PortName = portname;
                port.BaudRate = 115200;
                port.Parity = Parity.None;
                port.DataBits = 8;
                port.StopBits = StopBits.One;
                port.Handshake = Handshake.None;
                // The second assignment is the rate the port opens at, so the session starts at
                // 38400. Only xboot() switches it to 115200, and only when fast_load is set.
                port.BaudRate = 38400;
                port.Open();
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to open " + portname);
                update_ok = false;
            }

            if (update_ok)
                update_ok = xboot();

            // A null or empty file name skips that image. After a boot image is programmed, the
            // device is told to exit and the boot loader is entered again before any further image
            // is sent.
            if (update_ok && (bootimage != null) && (bootimage != ""))
            {
                update_ok = update_image(bootimage, "progboot", "verifyhex", -1);
                if (update_ok)
                {
                    update_ok = resetAndEnterXboot();
                }
            }

            // The MKD image gets up to 3 full load-verify-program attempts, while the port is open;
            // any other image fails on the first error.
            if (update_ok && (mkdimage != null) && (mkdimage != ""))
            {
                int mkd_tries = 0;
                do
                {
                    update_ok = update_image(mkdimage, "progmkd", "verifyhex", -1);
                    ++mkd_tries;
                } while (!update_ok && port.IsOpen && (mkd_tries < 3));
            }

            if (update_ok && (aisimage != null) && (aisimage != ""))
            {
                update_ok = update_image(aisimage, "progdsp", "verifyhex", -1);
            }

            if (update_ok && (fpgaimage != null) && (fpgaimage != ""))
            {
                // The FPGA image uses "verifydat" and a 300-second programming limit; program()
                // turns that limit into a seconds-based progress count.
                update_ok = update_image(fpgaimage, "progfpga", "verifydat", 300);
            }

            // If the port could not be opened, the outcome is ERROR.
            if (update_ok)
                update_status = eStatus.COMPLETE;
            else
                update_status = eStatus.ERROR;

            // Sends "exit" so the device leaves the boot loader. It spins until the output buffer
            // is empty before closing, so the command is not cut off.
            if (port.IsOpen)
            {
                port.WriteLine("exit");
                while (port.BytesToWrite != 0) ;
                port.Close();
            }
            updater_started = false;
        }

        // This function can be called to stop the active device and restart into user code from
        // the boot loader.
        private bool resetAndEnterXboot()
        {
            // Sends "exit", then reopens the port at 38400 so that xboot() starts from the same
            // rate updater() first used. A failure to reopen returns false without trying xboot().
            bool reset_ok = true;
            port.WriteLine("exit");
            try
            {
                port.Close();
                port.BaudRate = 38400;
                port.Open();
            }
            catch (Exception)
            {
                reset_ok = false;
            }
            if (reset_ok)
            {
                // Waits up to 10 s for the application banner. The result is ignored, so xboot()
                // is tried whether or not the banner arrived.
                LookFor("##APPLICATION READY##", 10000);
                reset_ok = xboot();
            }

            return reset_ok;
        }

        // This function establishes communication with the xboot driver, optionally switching
        // to the higher baud rate.
        private bool xboot()
        {
            update_status = eStatus.CONNECTING;
            // Sends the reset command, then waits for the boot-loader banner with no time limit,
            // because a timeout of -1 makes LookFor() wait indefinitely.
            port.WriteLine("$PSRT,RST,PASSWORD,REBOOT,1,21845*69");
            bool upload_ok = LookFor("??XBOOT??", -1);

            if (upload_ok)
            {
                // Answers the banner with the entry string and expects the prompt within 1 s.
                port.WriteLine("[[XbOOt]]");
                upload_ok = LookFor("XBOOT>", 1000);

                if (upload_ok && fast_load)
                {
                    // The output buffer is drained first, so the command leaves at the old rate.
                    // The port is then reopened at 115200 and the command is repeated, and the
                    // step needs "OK" followed by the prompt. Any exception while reopening fails
                    // it.
                    port.WriteLine("baud115200");
                    while (port.BytesToWrite != 0) ;
                    try
                    {
                        port.Close();
                        port.BaudRate = 115200;
                        port.Open();
                        port.WriteLine("baud115200");
                        upload_ok = LookFor("OK", 1000);
                    }
                    catch (Exception)
                    {
                        upload_ok = false;
                    }

                    if (upload_ok)
                    {
                        upload_ok = LookFor("XBOOT>", 1000);
                    }
                }
            }

            return upload_ok;
        }

        // This function installs and validates an image.
        private bool update_image(String filename, String progcmd, String validatecmd, int timeout_seconds)
        {
            // Keeps only the text after the last backslash, so "C:\img\app.hex" becomes "app.hex".
            // A name with no backslash is kept whole, because LastIndexOf returns -1.
            short_filename = filename.Substring(filename.LastIndexOf('\\') + 1);
            // Load, validate and program run in that order, and each runs only if the step before
            // it succeeded.
            bool result = xload(filename);
            if (result)
                result = validate(validatecmd);
            if (result)
                result = program(progcmd, timeout_seconds);
            return result;
        }

        // This function loads an arbitrary file using the xmodem-1K protocol.
        private bool xload(String filename)
        {
            update_status = cUpdateManager.eStatus.LOADING;
            // Clears both percentages, so the progress bars start at 0 for every image.
            program_percent = 0;
            validate_percent = 0;
            System.Threading.Thread.Sleep(500);
            port.WriteLine("xload");
            // The port is closed so that the xmodem sender can open the same port name with its
            // own SerialPort. The sender's baud rate matches the rate xboot() left the link at.
            port.Close();

            xmodem_sender = new xmodem.cXmodem1KSend(filename, portname, fast_load ? 115200 : 38400, Parity.None, 8, StopBits.One, Handshake.None);
            xmodem_sender.start();
            // Polls every 10 ms. The sender changes its status only after it has closed its port
            // and file.
            while (xmodem_sender.status == xmodem.cXmodem1KSend.eStatus.INPROGRESS)
            {
                System.Threading.Thread.Sleep(10);
            }
            // Gives the sender time to close the port before it is opened here again; if it cannot
            // open, the load fails.
            System.Threading.Thread.Sleep(1000);
            try
            {
                // Reopens with the settings the port had before; if it cannot open, the load
                // fails.
                port.Open();
            }
            catch (Exception)
            {
                return false;
            }

            // PORT_ERROR, FILE_ERROR and TIMEOUT all give false.
            return xmodem_sender.status == xmodem.cXmodem1KSend.eStatus.COMPLETE;
        }

        // This function will do a CRC check on the file that has just been loaded.
        private bool crc_check(String filename)
        {
            update_status = eStatus.VALIDATING;
            bool result = false;
            String rs = "";
            int tries;
            // The loop's increment part runs LookFor() after each write, so "crc" is sent at most
            // twice. It stops as soon as a line break arrives within 1 s.
            for (tries = 0; (tries < 2) && !result; ++tries, result = LookFor("\r\n", 1000))
                port.WriteLine("crc");
            if (result)
            {
                // The read timeout is lowered to 1 s for a single ReadLine and then restored. A
                // timeout or any other read exception fails the check.
                int timeout = port.ReadTimeout;
                port.ReadTimeout = 1000;
                try
                {
                    rs = port.ReadLine();
                }
                catch (Exception)
                {
                    result = false;
                }
                port.ReadTimeout = timeout;
                if (result)
                    result = LookFor("OK", 1000);
            }

            ushort crc_to_match = 0;
            if (result)
            {
                // The device's reply line is parsed as hexadecimal, for example "1A2B" becomes
                // 0x1A2B. The prompt must then follow within 1 s.
                crc_to_match = ushort.Parse(rs, System.Globalization.NumberStyles.HexNumber);
                result = LookFor("XBOOT>", 1000);
            }
            ushort crc_calc = 0;
            if (result)
            {

                // Do the CRC over the file
                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Uses the same per-byte update as calculate_crc() in the xmodem sender, so the
                // result matches the CRC of the padded blocks that were sent.
                int c = fs.ReadByte();
                int bytes_read = 0;
                while (c != -1)
                {
                    // This is what xboot does to calculate the CRC
#pragma warning disable 675
                    crc_calc = (ushort)((crc_calc >> 8) | (crc_calc << 8));
#pragma warning restore 675
                    crc_calc ^= (ushort)c;
                    crc_calc ^= (ushort)((crc_calc & 0xFF) >> 4);
                    crc_calc ^= (ushort)(crc_calc << 8 << 4);
                    crc_calc ^= (ushort)(((crc_calc & 0xFF) << 4) << 1);
                    c = fs.ReadByte();
                    // make end-of-file match what it should be
                    if ((c == -1) && (0x3ff != (bytes_read % 1024)))
                        c = 0x1a;
                    bytes_read++;
                }
            }

            // If an earlier step failed, crc_calc is still 0, but result is already false, so the
            // method returns false.
            return result && (crc_calc == crc_to_match);
        }

        // This function validates the image that has just been loaded.
        private bool validate(String cmd)
        {
            bool result = false;
            update_status = eStatus.VALIDATING;
            validate_percent = 0;

            // Needs a line break within 1 s after the command. After that, bytes are read one at a
            // time with up to 5 s allowed for each.
            port.WriteLine(cmd);
            result = LookFor("\r\n", 1000);

            if (result)
            {
                int timeout = port.ReadTimeout;
                port.ReadTimeout = 5000;
                bool checking = true;
                while (checking)
                {
                    int byte_read = -1;
                    try
                    {
                        byte_read = port.ReadByte();
                    }
                    catch (Exception)
                    {
                        byte_read = -1;
                    }

                    // '%' adds one percent, capped at 100. '\r' ends the check, which then
                    // succeeds only if "OK" follows. A read timeout or any other read exception
                    // ends it as a failure, and all other bytes are ignored.
                    switch(byte_read)
                    {
                        case '%' : {
                            if (validate_percent < 100)
                            {
                                ++validate_percent;
                            }
                            break;
                        }
                        
                        case '\r' : {
                            result = LookFor("OK", 1000);
                            // Reads past the prompt; whether it was found does not change the
                            // result.
                            LookFor("XBOOT>", 1000);

                            checking = false;
                            break;
                        }
                        
                        case -1 :
                        {
                            result = false;
                            checking = false;
                            break;
                        }
                    }
                }
                port.ReadTimeout = timeout;
            }
            if (result)
            {
                // Set to 100 on success even if fewer than 100 '%' marks arrived.
                validate_percent = 100;
            }
            
            return result;
        }

        // This function programs the image that has just been loaded and validated.
        private bool program(String cmd, int timeout_seconds)
        {
            bool result = false;
            int retries = 0;
            update_status = eStatus.PROGRAMMING;
            program_percent = 0;

            port.WriteLine(cmd);
            result = LookFor("\r\n", 1000);

            // For "progfpga" the loop runs even if no line break followed the command.
            if (result || (cmd == "progfpga"))
            {
                int timeout = port.ReadTimeout;
                // With -1 each read waits indefinitely, so only '\r' or a read exception ends the
                // loop. Otherwise each 1 s read timeout counts as one elapsed second.
                if (timeout_seconds == -1)
                    port.ReadTimeout = -1;
                else
                    port.ReadTimeout = 1000;

                bool checking = true;
                int  seconds  = 0;
                while (checking)
                {
                    int byte_read = -1;
                    try
                    {
                        byte_read = port.ReadByte();
                    }
                    catch(Exception)
                    {
                        byte_read = -1;
                    }

                    switch(byte_read)
                    {
                        case '%' : {
                            if (program_percent < 100)
                            {
                                ++program_percent;
                            }
                            break;
                        }
                        
                        case '\r' : {
                            result = LookFor("OK", 1000);
                            LookFor("XBOOT>", 1000);
                            // If the first reply lacks "OK" and no '%' has arrived yet, the
                            // command is sent once more. A second such failure ends the loop.
                            if ((!result) && (retries < 1) && (program_percent == 0))
                            {
                                ++retries;
                                port.WriteLine(cmd);
                                result = LookFor("\r\n", 1000);
                            }
                            else
                                checking = false;
                            break;
                        }
                        
                        case -1 :
                        {
                            // A read exception with no time limit fails programming.
                            if (timeout_seconds == -1)
                            {
                                result = false;
                                checking = false;
                            }
                            else
                            {
                                // Progress is derived from elapsed seconds and never shown below
                                // 2. With a limit of 300, second 1 gives 0, raised to 2, and
                                // second 45 gives 15.
                                ++seconds;
                                if (seconds <= timeout_seconds)
                                {
                                    program_percent = (seconds * 100) / timeout_seconds;
                                    if (program_percent < 2)
                                    {
                                        program_percent = 2;
                                    }
                                }
                                else
                                {
                                    // Once timeout_seconds silent seconds have passed, which is
                                    // the 301st timeout for 300, programming is taken as
                                    // successful.
                                    result = true;
                                    checking = false;
                                }
                            }
                            break;
                        }
                    }
                }
                port.ReadTimeout = timeout;
            }
            if (result)
            {
                program_percent = 100;
            }
            
            return result;
        }

        /// <summary>
        /// Returns true once the bytes of search arrive in a row. A negative timeout waits
        /// indefinitely; otherwise it gives up after timeout milliseconds. The caller's ReadTimeout
        /// is restored before returning.
        /// </summary>
        private static bool LookFor(String search, int timeout)
        {
            Stopwatch timer = new Stopwatch();
            if (timeout >= 0)
                timer.Start();

            int timeout_save = port.ReadTimeout;
            // Set a shorter timeout on the serial port for faster xboot.
            port.ReadTimeout = timeout;
            int   matched = 0;
            // Each read can block for up to timeout ms, and a read TimeoutException is swallowed,
            // so the elapsed-time check is what ends the wait.
            while ((matched != search.Length) && ((timeout < 0) || (timer.ElapsedMilliseconds < timeout)))
            {
                try
                {
                    int c = port.ReadByte();
                    // A byte that does not match sets the count back to zero. The count grows only
                    // through bytes matching search in order.
                    if (c == search[matched])
                    {
                        ++matched;
                    }
                    else
                    {
                        matched = 0;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            port.ReadTimeout = timeout_save;

            return matched == search.Length;
        }

    }
}
