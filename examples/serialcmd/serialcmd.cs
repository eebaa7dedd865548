// Example of cSerialPort: opens a port, sends each command as a line and prints
// what comes back until the port stays silent for cSerialPort.DEFAULT_TIMEOUT.
// Usage: mono serialcmd.exe <port> <baud rate> <command>...
using System;
using System.Text;
using std;

static class serialcmd
{
    static unsafe int Main(string[] args)
    {
        cSerialPort port = new cSerialPort();
        byte[] portname = Encoding.ASCII.GetBytes(args[0] + "\0");

        fixed (byte* name = portname)
        {
            if (!port.Open((sbyte*)name, int.Parse(args[1])))
            {
                Console.WriteLine("Failed to open " + args[0]);
                return 1;
            }
        }

        std.basic_string command = new std.basic_string();
        std.basic_string reply = new std.basic_string();
        for (int i = 2; i < args.Length; i++)
        {
            fixed (byte* text = Encoding.ASCII.GetBytes(args[i] + "\0"))
            {
                Module1.assign(&command, (sbyte*)text);
            }
            port.writeline(&command);

            while (port.ReadInto(&reply, 256, cSerialPort.DEFAULT_TIMEOUT) > 0)
            {
                Console.Write(new string(Module1.c_str(&reply)));
            }
            Console.WriteLine();
        }

        port.close();
        return 0;
    }
}
