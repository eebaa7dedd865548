using System.IO.Ports;
using System.Text;
using std;
using Xunit;

namespace vxboot.tests
{
    public unsafe class cSerialPortTests
    {
        private static bool Open(cSerialPort port, string name)
        {
            fixed (byte* text = Encoding.ASCII.GetBytes(name + "\0"))
            {
                return port.Open((sbyte*)text, 38400);
            }
        }

        private static void Set(basic_string* str, string value)
        {
            fixed (byte* text = Encoding.ASCII.GetBytes(value + "\0"))
            {
                Module1.assign(str, (sbyte*)text);
            }
        }

        [Fact]
        public void LinesAndBytesGoBothWays()
        {
            using (cBoardLink link = new cBoardLink(false))
            using (cSerialPort port = new cSerialPort())
            using (SerialPort peer = new SerialPort(link.board_port, 38400))
            {
                Assert.True(Open(port, link.host_port));
                peer.NewLine = "\r\n";
                peer.ReadTimeout = 2000;
                peer.Open();
                basic_string text = new basic_string();

                Set(&text, "xload");
                Assert.Equal(7, port.writeline(&text));
                Assert.Equal("xload", peer.ReadLine());
                Set(&text, "abc");
                Assert.Equal(3, port.write(&text));
                Assert.Equal('a', peer.ReadChar());

                peer.WriteLine("XBOOT>");
                Assert.Equal(6, port.readline(&text, 1000));
                Assert.Equal("XBOOT>", new string(Module1.c_str(&text)));

                peer.Write("123456");
                System.Threading.Thread.Sleep(200);
                Assert.Equal(4, port.ReadInto(&text, 4, 1000));
                Assert.Equal("1234", new string(Module1.c_str(&text)));
                Assert.Equal('5', port.ReadByte(1000));

                port.flushInput();
                Assert.Equal(-1, port.ReadByte(200));
                Assert.Equal(0, port.ReadInto(&text, 4, 200));
                Assert.Equal("", new string(Module1.c_str(&text)));
            }
        }

        [Fact]
        public void OpenFailsOnAMissingPort()
        {
            using (cSerialPort port = new cSerialPort())
            {
                Assert.False(Open(port, "/dev/no-such-port"));
            }
        }
    }
}
