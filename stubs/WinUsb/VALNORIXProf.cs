namespace WinUsb
{
    public static class VALNORIXProf
    {
        public static int OpenMask(int index) { return -1; }
        public static void Close(int handle) { }
        public static int ReadFile(int handle, byte[] buf, uint size, ref uint nread, int overlapped) { return 0; }
        public static int WriteFile(int handle, byte[] buf, uint size, ref uint nwritten, int overlapped) { return 0; }
    }
}
