// Stand-in for the C++ standard library that cSerialPort was written against in C++/CLI:
// std.basic_string is the C++ string (std::string), and Module1 holds the functions that
// cSerialPort calls on it, with operator new and delete. The text lives in unmanaged memory,
// NUL-ended; a default basic_string is the empty string.
using System;
using System.Runtime.InteropServices;

namespace std
{
    public unsafe struct basic_string
    {
        internal sbyte* text;
        internal uint length;
        internal uint capacity;
    }

    public static unsafe class Module1
    {
        // the text, NUL-ended
        public static sbyte* c_str(basic_string* str)
        {
            reserve(str, 0);
            return str->text;
        }

        public static uint size(basic_string* str)
        {
            return str->length;
        }

        // takes a NUL-ended text
        public static void assign(basic_string* str, sbyte* text)
        {
            uint n = 0;
            while (text[n] != 0)
                ++n;

            reserve(str, n);
            for (uint i = 0; i <= n; i++)
                str->text[i] = text[i];
            str->length = n;
        }

        public static void clear(basic_string* str)
        {
            str->length = 0;
            if (str->text != null)
                str->text[0] = 0;
        }

        public static void push_back(basic_string* str, sbyte c)
        {
            reserve(str, str->length + 1);
            str->text[str->length] = c;
            ++str->length;
            str->text[str->length] = 0;
        }

        public static void* operator_new(uint n)
        {
            return (void*)Marshal.AllocHGlobal(new IntPtr(n));
        }

        public static void operator_delete(void* p)
        {
            Marshal.FreeHGlobal(new IntPtr(p));
        }

        // Makes room for n chars and the NUL, keeping the text.
        private static void reserve(basic_string* str, uint n)
        {
            if ((str->text != null) && (n < str->capacity))
                return;

            uint capacity = n + 16;
            sbyte* text = (sbyte*)operator_new(capacity);
            text[0] = 0;
            if (str->text != null)
            {
                for (uint i = 0; i <= str->length; i++)
                    text[i] = str->text[i];
                operator_delete(str->text);
            }
            str->text = text;
            str->capacity = capacity;
        }
    }
}
