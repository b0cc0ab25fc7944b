// Stand-in for CP210xVCPInstaller_x64.exe, the USB-serial adapter's driver installer, which
// Installer1.Install runs on an OS version other than 10. There is no driver to install here: it
// says what it stands in for and exits 0.
using System;

namespace CP210xVCPInstaller_x64
{
    static class Program
    {
        static int Main()
        {
            Console.WriteLine("CP210xVCPInstaller_x64 stand-in: no USB-serial driver is installed here.");
            return 0;
        }
    }
}
