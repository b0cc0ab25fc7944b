using System;
using System.Globalization;
using CLUCommand;

namespace WriteDevice
{
    /// <summary>
    /// Writes VID, PID and product name to the first attached USB-serial adapter with
    /// USBDriverAccess.WriteDevice.
    ///   mono WriteDevice.exe &lt;VID hex&gt; &lt;PID hex&gt; &lt;product name&gt;
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: WriteDevice.exe <VID hex> <PID hex> <product name>");
                return 2;
            }
            try
            {
                new USBDriverAccess(int.Parse(args[0], NumberStyles.HexNumber), int.Parse(args[1], NumberStyles.HexNumber), args[2]).WriteDevice();
                Console.WriteLine("written: VID " + args[0] + ", PID " + args[1] + ", product \"" + args[2] + "\"");
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
