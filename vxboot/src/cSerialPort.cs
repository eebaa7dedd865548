using System;
using System.Linq;
using std;
using System.IO.Ports;


partial class cSerialPort : IDisposable
{
    public static int DEFAULT_TIMEOUT = 1000; //read timeout in millseconds;

    private SerialPort m_port = null;

    public unsafe cSerialPort(sbyte* portname, int baudrate)
    {
        m_port = new SerialPort();
        Open(portname, baudrate);
    }

    public cSerialPort()
    {
        m_port = new SerialPort();
    }


    public unsafe bool Open(sbyte* portname, int baudrate)
    {
        // Any failure is swallowed here, so callers learn of it only from the false returned
        // below.
        try
        {
            // the port could already open
            if (m_port.IsOpen)
            {
                //close it then re-open.
                close();
            }

            //port settings
            m_port.DataBits = 8;
            m_port.Parity = Parity.None;
            m_port.StopBits = StopBits.One;
            m_port.Handshake = Handshake.None;
            // This resets any timeout that an earlier ReadByte or readline call set on this port.
            m_port.ReadTimeout = DEFAULT_TIMEOUT;
            m_port.NewLine = "\r\n"; //new line on \r\n

            // DTR is raised while the port is open; close lowers it before closing.
            m_port.DtrEnable = true;

            //initialize settings for port
            m_port.PortName = new string(portname);
            m_port.BaudRate = baudrate;

            // DiscardNull stays at its default, false: Mono throws NotImplementedException on its setter.

            //open the COM port
            m_port.Open();  
        }
        catch (Exception ex)
        {
            //failed to open the port - some other program must have it open
        }

        return m_port.IsOpen;
    }

    public void close()
    {
        try
        {
            m_port.DtrEnable = false;
            if (m_port.IsOpen)      //stop the port
                m_port.Close();
        }
        catch (Exception ex)
        {
        }
    }



    //send a buffer down the serial port.
    public unsafe int write(std.basic_string* str)
    {
        int len = 0;
        try
        {
            string s = new string(Module1.c_str(str));       //copies the buffer
            m_port.Write(s);
            len = (int)Module1.size(str);
        }
        catch (Exception ex)
        {
        }
        // Stays 0 on any failure, because len is set only after Write returns.
        return len;

    }

    //send a buffer down the serial port, terminated by newline
    public unsafe int writeline(std.basic_string* str)
    {
        int len = 0;
        try
        {
            String s = new string(Module1.c_str(str));       //copies the buffer
            m_port.WriteLine(s);
            // The count includes the two characters of NewLine "\r\n".
            len = m_port.NewLine.Length + (int)Module1.size(str);
        }
        catch (Exception ex)
        {
        }
        return len;
    }
    
    //read a single byte with a timeout
    public int ReadByte(int timeout_ms)
    {
        int c = -1;
        try
        {
            //Set time out for the port
            if (timeout_ms > 0 &&
                m_port.ReadTimeout != timeout_ms)
            {
                // The new timeout stays on the port for later reads; zero or negative keeps the
                // current one.
                m_port.ReadTimeout = timeout_ms;
            }

            c = m_port.ReadByte();
           
        }
        catch (Exception ex)
        {
            // Timeout and failure both give -1, so callers cannot tell them apart.
            c = -1;
        }

        return c;
    }

    //read up to maxlen bytes with a timeout
    //return the number of bytes read, 0 on a timeout or failure
    public unsafe int read(sbyte* buffer, int maxlen, int timeout_ms)
    {
        int len = 0;
        try
        {
            //Set time out for the port
            if (timeout_ms > 0 &&
                m_port.ReadTimeout != timeout_ms)
            {
                m_port.ReadTimeout = timeout_ms;
            }

            //waits for the first byte, then takes what has arrived
            byte[] data = new byte[maxlen];
            len = m_port.Read(data, 0, maxlen);

            for (int i = 0; i < len; i++)
            {
                *(buffer + i) = (sbyte)data[i];
            }
        }
        catch (Exception ex)
        {
            len = 0;
        }

        return len;
    }

    //read bytes with a timeout
    //return non-zero if at least 1 byte read
    public unsafe int ReadInto(std.basic_string* str, int maxlen, int timeout_ms)
    {
        // The extra byte holds the zero written at index x, so x must stay within 0..maxlen.
        sbyte* p = (sbyte*)Module1.operator_new((uint)(maxlen + 1));

        int x = read(p, maxlen, timeout_ms);
        *(p + x) = 0;

        Module1.assign(str, p);
        Module1.operator_delete(p);

        return x;   //number of bytes read
    }

    //read all the bytes send until a newline received, or timeout
    //the new line is auto stripped by readline
    public unsafe int readline(std.basic_string* str, int timeout_ms)
    {
        try
        {
            //Set time out for the port
            if (timeout_ms > 0 &&
                m_port.ReadTimeout != timeout_ms)
            {
                m_port.ReadTimeout = timeout_ms;
            }

            //clear the string
            Module1.clear(str);

            //read a line from the port
            String s = m_port.ReadLine();

            for (int i = 0; i < s.Length; i++)
            {
                // The cast keeps only the low 8 bits of each char.
                Module1.push_back(str, (sbyte)s[i]);
            }

        }
        catch (Exception ex)
        {
        }

        // On a timeout after the clear, the string stays empty.
        return (int)Module1.size(str);
    }

    public void flushInput()
    {
        try
        {
            m_port.DiscardInBuffer();
        }
        catch (Exception ex)
        {
        }
    }

   
    #region IDisposable implementation

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            close();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    #endregion
}
