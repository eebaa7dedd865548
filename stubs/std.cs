// Stand-in for the C++ standard library that cSerialPort was written against in
// C++/CLI: std.m is the C++ string (std::string), and Module1 holds the runtime functions that
// cSerialPort calls on it, with operator new and delete. The text lives in unmanaged memory,
// NUL-ended; a default m is the empty string.
using System;
using System.Runtime.InteropServices;

namespace std
{
    public unsafe struct m
    {
        internal sbyte* text;
        internal uint length;
        internal uint capacity;
    }

    public static unsafe class Module1
    {
        // c_str: the text, NUL-ended
        public static sbyte* om(m* str)
        {
            reserve(str, 0);
            return str->text;
        }

        // size
        public static uint oo(m* str)
        {
            return str->length;
        }

        // assign a NUL-ended text
        public static void oj(m* str, sbyte* text)
        {
            uint n = 0;
            while (text[n] != 0)
                ++n;

            reserve(str, n);
            for (uint i = 0; i <= n; i++)
                str->text[i] = text[i];
            str->length = n;
        }

        // clear
        public static void ol(m* str)
        {
            str->length = 0;
            if (str->text != null)
                str->text[0] = 0;
        }

        // push_back
        public static void ok(m* str, sbyte c)
        {
            reserve(str, str->length + 1);
            str->text[str->length] = c;
            ++str->length;
            str->text[str->length] = 0;
        }

        // operator new
        public static void* oq(uint n)
        {
            return (void*)Marshal.AllocHGlobal(new IntPtr(n));
        }

        // operator delete
        public static void ot(void* p)
        {
            Marshal.FreeHGlobal(new IntPtr(p));
        }

        // Makes room for n chars and the NUL, keeping the text.
        private static void reserve(m* str, uint n)
        {
            if ((str->text != null) && (n < str->capacity))
                return;

            uint capacity = n + 16;
            sbyte* text = (sbyte*)oq(capacity);
            text[0] = 0;
            if (str->text != null)
            {
                for (uint i = 0; i <= str->length; i++)
                    text[i] = str->text[i];
                ot(str->text);
            }
            str->text = text;
            str->capacity = capacity;
        }
    }
}
