using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The tests share the working directory and the serial links, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace vxboot.tests
{
    /// <summary>
    /// A socat pty pair in a new temporary folder, with the target-board stand-in on its board
    /// end when asked for.
    /// </summary>
    sealed class cBoardLink : IDisposable
    {
        public readonly string folder;
        public readonly string host_port;
        public readonly string board_port;
        public readonly string image_folder;
        private readonly Process socat;
        private readonly Process board;

        public cBoardLink(bool with_board)
        {
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            host_port = Path.Combine(folder, "host");
            board_port = Path.Combine(folder, "board");
            image_folder = Path.Combine(folder, "images");

            socat = Process.Start("socat", "pty,raw,echo=0,link=" + host_port + " pty,raw,echo=0,link=" + board_port);
            while (!File.Exists(host_port) || !File.Exists(board_port))
                Thread.Sleep(10);

            if (with_board)
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "board.exe");
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + board_port + " " + image_folder);
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                board = Process.Start(start);
                // The board prints one line once its port is open.
                if (board.StandardOutput.ReadLine() == null)
                    throw new InvalidOperationException("the board stand-in did not start");
            }
        }

        public string WriteFile(string name, byte[] data)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        public void Dispose()
        {
            if (board != null)
            {
                board.Kill();
                board.WaitForExit();
            }
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(folder, true);
        }
    }
}
