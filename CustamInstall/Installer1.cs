/*
 * Runs as a custom action of a Windows setup package: during Install it reads the OS version
 * through WMI, installs a USB serial driver chosen by that version and the OS bitness from the
 * installed Manager folder, then starts the installed utility from that folder. getWinVer supplies
 * the version that picks the branch, and driverInstall runs the INF install through cmd. Commit,
 * Rollback and Uninstall only pass through to the base class.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;


namespace CustamInstall
{
	[RunInstaller(true)]
	public partial class Installer1 : Installer
	{
		public Installer1()
		{
			InitializeComponent();
		}

		//OSバージョン取得
		private string getWinVer()
		{
			string value = string.Empty;
			ManagementClass manageClass = null;
			System.Management.ManagementObjectCollection manageObjs = null;
	
			try
			{
				manageClass = new ManagementClass("Win32_OperatingSystem");
				manageObjs = manageClass.GetInstances();
				
				foreach (ManagementObject manageObj in manageObjs)
				{
					// If WMI returns several instances, the last Version read is kept; on any
					// failure the empty string comes back, which Install treats as an unknown
					// version.
					value = manageObj["Version"].ToString();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			finally
			{
				if (manageObjs != null)
				{
					manageObjs.Dispose();
				}
				if (manageClass != null)
				{
					manageClass.Dispose();
				}
			}
			
			return value;
		}


		//ドライバインストール
		private void driverInstall(string cmdExe, string strDriverFile)
		{
			Process p = new Process();
			
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.RedirectStandardOutput = true;
			p.StartInfo.RedirectStandardError = true;
			p.StartInfo.FileName = cmdExe;
			// The INF path is wrapped in quotes so a folder name with spaces stays one argument.
			p.StartInfo.Arguments = @"/c C:\Windows\System32\InfDefaultInstall.exe """ + strDriverFile + @"""";

			p.Start();
			// Blocks until the driver install ends, so the utility is started only afterwards.
			p.WaitForExit();
			
			p.Dispose();
		}


		//インストール処理
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);
			
			try
			{
				string strTrgFile = "ClampLoggerUtility.exe";
				//指定されたインストールフォルダにパスを結合
				string strManRootPath = Path.Combine(Context.Parameters["dir"], @"Clamp Logger Utility\Manager");
				string driver_path = string.Empty;
				
				string strWinVer = getWinVer();
				// For example "6.1.7601" splits into "6", "1" and "7601"; only the first part is
				// compared, so it goes to the older-driver branch.
				var arrWinVer = strWinVer.Split(new string[] {"."}, StringSplitOptions.RemoveEmptyEntries);
				
				// ドライバインストール処理
				if (arrWinVer.Length == 0)
				{
					//OSバージョンの取得に失敗した
					MessageBox.Show("OSバージョンの取得に失敗した為、" + "USBドライバのインストールが出来ませんでした。\n" + "[ﾄﾞﾗﾊﾞ名：Silicon Labs CP210x USB to UART Bridge]");
					
				}
				else if (arrWinVer[0].Equals("10"))
				{
					// OS=Win10
					driver_path = Path.Combine(strManRootPath, @"Driver\CP210x_Universal_Windows_Driver");
					driver_path = Path.Combine(driver_path, "silabser.inf");
					
					string cmdExe = string.Empty;
					
					//OSのビット数で使用コマンドを決定
					if (Environment.Is64BitOperatingSystem)
					{
						//64bit OS
						//64bitOSだと32bitアプリから64bitシステムディレクトリを参照するためにパスを入れ替える。
						cmdExe = @"C:\Windows\sysnative\cmd.exe";
					}
					else
					{
						//32bit OS
						cmdExe = @"C:\Windows\System32\cmd.exe";
					}
					
					// ドライバインストール処理の呼出し
					driverInstall(cmdExe, driver_path);
					
				}
				else
				{
					driver_path = Path.Combine(strManRootPath, @"Driver\CP210x_Windows7_8_8.1_Drivers");
					
					//OSのビット数でインストールするドライバを変更
					if (Environment.Is64BitOperatingSystem)
					{
						driver_path = Path.Combine(driver_path, @"CP210xVCPInstaller_x64.exe");
					}
					else
					{
						driver_path = Path.Combine(driver_path, @"CP210xVCPInstaller_x86.exe");
					}
					
					// ドライバインストール処理
					Process.Start(driver_path).WaitForExit();
					
				}
				
				
				//起動するファイルのカレントディレクトリを設定
				System.IO.Directory.SetCurrentDirectory(strManRootPath);
				// Clamp Logger Utimityの起動
				Process.Start(strTrgFile);
			
			} 
			catch
			{

			}
		}

		//インストールをコミット
		public override void Commit(IDictionary savedState)
		{
			base.Commit(savedState);
		}

		//インストールをロールバック
		public override void Rollback(IDictionary savedState)
		{
			base.Rollback(savedState);
		}

		//アンインストール時に行う処理
		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall(savedState);
		}
	}
}
