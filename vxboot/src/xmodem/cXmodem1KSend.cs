/*
 * Sends one file over a serial port using xmodem-1K on its own thread. The constructor only
 * configures the port, start() launches sender(), and the caller polls status and progress.
 * sender() opens the file and the port, waits for the receiver's 'C', and sends 1024-byte blocks
 * with a 16-bit CRC, retrying on NAK or timeout. It finishes with EOT, then closes the port and
 * file before publishing its final status.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Threading;

namespace xmodem
{
    public class cXmodem1KSend
    {

        // xmodem-1k special characters
        private const byte NCGBYTE = (byte)'C';
        private const byte SOH     = 0x01;
        private const byte STX     = 0x02;
        private const byte EOT     = 0x04;
        private const byte ACK     = 0x06;
        private const byte NAK     = 0x15;
        private const byte CAN     = 0x18;

        // Timeout to receive the recipient's start character.
        private const int SEND_START_TIMEOUT = 14000;
        // Timeout to wait for ACK after each block.
        private const int ACK_TIMEOUT = 3000;

        /// <summary>
        /// The status field starts as INPROGRESS, so a caller polling right after start() sees
        /// INPROGRESS even before the thread has run.
        /// </summary>
        public enum eStatus { PORT_ERROR, FILE_ERROR, TIMEOUT, INPROGRESS, COMPLETE };

        private  SerialPort port;
        private readonly string file_to_send;
        /// <summary>
        /// Written by the sender thread and read from the caller's thread.
        /// </summary>
        volatile private eStatus transfer_status = eStatus.INPROGRESS;
        volatile private int transfer_progress;

        private Thread sender_thread;

        public int  progress
        { get { return transfer_progress; } }
        
        public eStatus status
        { get { return transfer_status; } }

        /// <summary>
        /// The port is not opened here. The first read timeout is the 14 s allowed for the
        /// receiver's start character.
        /// </summary>
        public cXmodem1KSend(string filename, string portname, int baud,
            Parity parity, int databits, StopBits stopbits, Handshake flowcontrol)
        {
            port = new SerialPort();
            port.PortName = portname;
            port.BaudRate = baud;
            port.Parity = parity;
            port.DataBits = databits;
            port.StopBits = stopbits;
            port.Handshake = flowcontrol;
            port.ReadTimeout = SEND_START_TIMEOUT;
            file_to_send = filename;
        }

        /// <summary>
        /// Waits for the send thread, if start() was called, then releases the port.
        /// </summary>
        ~cXmodem1KSend()
        {
            while ((sender_thread != null) && sender_thread.IsAlive)
            {
                Thread.Sleep(10);
            }
            port.Dispose();
        }

        void WriteByte(byte data)
        {
            byte[] sendable = new byte[1];
            sendable[0] = data;
            port.Write(sendable, 0, 1);
        }

        /// <summary>
        /// Hashes all 1024 bytes of a block, padding included. The caller sends the high byte of
        /// the result first.
        /// </summary>
        ushort calculate_crc(byte[] data)
        {
            ushort crc = 0;
            foreach (byte c in data)
            {
                // The lint tool doesn't understand that ushort is looked at as a number in C ignoring any overflow.
#pragma warning disable 675
                crc = (ushort)((crc >> 8) | (crc << 8));
#pragma warning restore 675
                crc ^= c;
                crc ^= (ushort)((crc & 0xFF) >> 4);
                crc ^= (ushort)(crc << 8 << 4);
                crc ^= (ushort)(((crc & 0xFF) << 4) << 1);
            }
            return crc;
        }

        /// <summary>
        /// Sends eight CAN bytes to abort the transfer at the receiver.
        /// </summary>
        void Cancel()
        {
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
            WriteByte(CAN);
        }

        // Starts a thread for doing the sending.
        public void start()
        {
            // Starts a new thread on each call and does not check for one already running.
            sender_thread = new Thread(sender);
            sender_thread.Start();
        }

        // Runnable for doing the sending.
        private void sender()
        {
            transfer_status = eStatus.INPROGRESS;
            // Results are kept in local_status so that transfer_status changes only once, after
            // the port and file are closed.
            eStatus local_status = transfer_status;
            transfer_progress = 0;

            // xmodem-1k block buffer
            byte[] block = new byte[1024];
            byte block_number = 1;

            // A file that cannot be opened ends the transfer as FILE_ERROR.
            FileStream fs = null;
            try
            {
                fs = new FileStream(file_to_send, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                local_status = eStatus.FILE_ERROR;
            }

            try
            {
                port.Open();
            }
            catch (Exception)
            {
                // If both opens fail, PORT_ERROR replaces FILE_ERROR.
                local_status = eStatus.PORT_ERROR;
            }

            if (local_status == eStatus.INPROGRESS)
            {
                // Clears stale input so that only a fresh 'C' starts the transfer.
                port.DiscardInBuffer();
                try
                {
                    // Wait to hear the first NCG character from recipient
                    byte c;
                    // Other bytes are skipped. Each read can wait up to 14 s, and a timeout ends
                    // the transfer as TIMEOUT.
                    do
                    {
                        c = (byte)port.ReadByte();
                    } while (c != NCGBYTE);

                    // Adjust read timeout.
                    port.ReadTimeout = ACK_TIMEOUT;

                    bool  done = false;
                    int   bytes_sent = 0;
                    while (!done)
                    {
                        // The block buffer is reused for every read. A read of 0 means the end of
                        // the file and leads to EOT; an empty file goes straight to EOT.
                        int n = fs.Read(block, 0, block.Length);

                        // Send EOT
                        if (n == 0)
                        {
                            done = true;
                            WriteByte(EOT);
                            // One reply is read within 3 s, and a NAK gets a second EOT. The
                            // transfer counts as COMPLETE whatever follows, but a timeout on this
                            // read makes it TIMEOUT.
                            c = (byte)port.ReadByte();
                            if (c == NAK)
                                WriteByte(EOT);
                            local_status = eStatus.COMPLETE;
                        }

                        // Send X-Modem-1k Block
                        else
                        {
                            // Fill the rest of the block with the end-of-file character.
                            if (n < block.Length)
                            {
                                // Overwrites the rest of the block, so no bytes from the previous
                                // block are sent.
                                for (; n < block.Length; ++n)
                                {
                                    block[n] = 0x1A;
                                }
                            }

                            // Do up to 10 retries if NAKed
                            int retries = 0;
                            do
                            {
                                // Start sending the block
                                WriteByte(STX);
                                WriteByte(block_number);
                                // The complement of the block number, for example 0xFE for block
                                // 1.
                                WriteByte((byte)~block_number);

                                // Sends the 1024 bytes as eight 128-byte writes, waiting for each
                                // write to drain.
                                for (int offset = 0; offset < block.Length; offset += 128)
                                {
                                    int bytes_to_send = block.Length - offset;
                                    if (bytes_to_send > 128)
                                    {
                                        bytes_to_send = 128;
                                    }
                                    port.Write(block, offset, bytes_to_send);
                                    while (port.BytesToWrite != 0) ;
                                }

                                ushort crc = calculate_crc(block);

                                WriteByte((byte)(crc >> 8));
                                WriteByte((byte)(crc & 0xFF));

                                // Wait for ACK/NAK
                                try
                                {
                                    // A timeout is treated as NAK, and any byte other than ACK
                                    // counts as a failed attempt.
                                    c = (byte)port.ReadByte();
                                }
                                catch (TimeoutException)
                                {
                                    c = NAK;
                                }

                                ++retries;
                            } while ((c != ACK) && (retries < 10));

                            // Did we timeout without ACK?
                            if (c != ACK)
                            {
                                done = true;
                                // After 10 failed attempts the receiver is sent CAN bytes and the
                                // transfer ends as TIMEOUT.
                                Cancel();
                                local_status = eStatus.TIMEOUT;
                            }

                            // Block ACK'ed
                            else
                            {
                                // Advance
                                ++block_number;
                                // The block number is a byte, so it wraps from 255 to 0.
                                bytes_sent += block.Length;
                                // The 100L keeps the product in long arithmetic. A 1500-byte file
                                // shows 68 after the first block; after the second, padded block
                                // the 136 is capped at 100.
                                transfer_progress = (int)((bytes_sent * 100L) / fs.Length);
                                if (transfer_progress > 100)
                                {
                                    transfer_progress = 100;
                                }
                            }
                        }
                    }
                }
                catch (TimeoutException)
                {
                    local_status = eStatus.TIMEOUT;
                }
            }

            if (port.IsOpen)
            {
                // Waits for pending output, then drops any input and closes. The port has to be
                // closed so that the caller can reopen it once the status changes.
                while (port.BytesToWrite != 0)
                {
                    Thread.Sleep(10);
                }
                port.DiscardInBuffer();
                port.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
            transfer_status = local_status;
        }
    }
}
