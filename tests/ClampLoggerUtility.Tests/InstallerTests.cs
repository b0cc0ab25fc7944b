/*
 * Checks the installer action two ways. One test builds an install tree in a temp folder, with the
 * built program in Manager and the driver installer under Driver. It then runs InstallHost.exe
 * under mono on that folder. It expects a zero exit code, the driver installer's output line, and
 * exactly one ClampLoggerUtility.exe running with Manager as its working directory. The other test
 * calls Install with an empty context and expects no new program process and an unchanged working
 * directory. Programs are found by scanning /proc.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CustamInstall;
using Xunit;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// The installer action, hosted by examples/InstallHost as the setup would host it.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// Running ClampLoggerUtility.exe processes whose working directory is the folder.
        /// </summary>
        private static int[] ProgramsIn(string folder)
        {
            // Only all-digit /proc entries are process ids; a null folder matches processes with
            // any working directory.
            return Directory.GetDirectories("/proc").Select(d => Path.GetFileName(d)).Where(name => name.All(char.IsDigit)).Where(pid =>
            {
                // A process can exit between listing and reading its files, so any read failure
                // counts as no match.
                try
                {
                    return File.ReadAllText("/proc/" + pid + "/cmdline").Contains("ClampLoggerUtility.exe")
                        && (folder == null || ReadLink("/proc/" + pid + "/cwd") == folder);
                }
                catch (Exception)
                {
                    return false;
                }
            }).Select(int.Parse).ToArray();
        }

        private static string ReadLink(string path)
        {
            // The cwd entry is a symlink; readlink prints its target path, and Trim drops the
            // trailing newline.
            Process readlink = Process.Start(new ProcessStartInfo("readlink", "\"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string target = readlink.StandardOutput.ReadToEnd().Trim();
            readlink.WaitForExit();
            return target;
        }

        [Fact]
        public void InstallRunsTheDriverInstallerThenStartsTheProgramFromManager()
        {
            string dir = TestEnv.NewTempDir();
            string manager = Path.Combine(dir, "Clamp Logger Utility", "Manager");
            string drivers = Path.Combine(manager, "Driver", "CP210x_Windows7_8_8.1_Drivers");
            Directory.CreateDirectory(drivers);
            string program = Path.Combine(TestEnv.Root, "SimpleErectricPowerChecker", "bin", "Debug", "net48");
            foreach (string file in Directory.GetFiles(program))
            {
                File.Copy(file, Path.Combine(manager, Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(TestEnv.BinDir, "CP210xVCPInstaller_x64.exe"), Path.Combine(drivers, "CP210xVCPInstaller_x64.exe"));

            Process host = new Process();
            host.StartInfo = new ProcessStartInfo("mono", Path.Combine(TestEnv.BinDir, "InstallHost.exe") + " " + dir) { UseShellExecute = false, RedirectStandardOutput = true };
            string output = "";
            // Lines are joined without separators, which still lets Contains find the expected
            // text.
            host.OutputDataReceived += (sender, e) => output += e.Data;
            host.Start();
            host.BeginOutputReadLine();
            // the started program keeps the output open, so only the host's exit is awaited
            Assert.True(host.WaitForExit(60000));

            Assert.Equal(0, host.ExitCode);
            // Output events arrive asynchronously and can lag the host's exit, so the check is
            // repeated through WaitFor rather than asserted once.
            FormDriver.WaitFor(() => output.Contains("CP210xVCPInstaller_x64 stand-in"), "the driver installer's output");
            int[] started = null;
            // The assignment inside the lambda keeps the last matching list, so its single id can
            // be killed below.
            FormDriver.WaitFor(() => (started = ProgramsIn(manager)).Length == 1, "ClampLoggerUtility.exe started in Manager");
            Process.GetProcessById(started[0]).Kill();
        }

        [Fact]
        public void InstallWithoutADirStartsNothingAndThrowsNothing()
        {
            // With no install folder there is nothing to filter by, so every
            // ClampLoggerUtility.exe process on the machine is counted.
            int before = ProgramsIn(null).Length;
            string cwd = Directory.GetCurrentDirectory();
            Installer1 installer = new Installer1();
            // A fresh InstallContext carries no parameters, so Install gets no target folder.
            installer.Context = new InstallContext();

            installer.Install(new Hashtable());

            // This gives any process the installer might have launched time to appear before
            // recounting.
            System.Threading.Thread.Sleep(1000);
            Assert.Equal(before, ProgramsIn(null).Length);
            // Other tests rely on the working directory TestEnv set, so Install must not change
            // it.
            Assert.Equal(cwd, Directory.GetCurrentDirectory());
        }
    }
}
