using System;
using System.Collections;
using System.Configuration.Install;
using CustamInstall;

namespace InstallHost
{
    /// <summary>
    /// Plays the installer host for the custom action: Mono's installutil never sets
    /// Installer.Context, so this sets it with /dir=&lt;folder&gt;, as the setup passes it, and
    /// calls Install.
    ///   MONO_IOMAP=all mono InstallHost.exe &lt;install folder&gt;
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: InstallHost.exe <install folder>");
                return 2;
            }
            Installer1 installer = new Installer1();
            installer.Context = new InstallContext();
            // what /dir=<folder> gives; Mono's InstallContext does not parse its command line
            installer.Context.Parameters["dir"] = args[0];
            installer.Install(new Hashtable());
            return 0;
        }
    }
}
