using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CLUCommand;
using SimpleErectricPowerChecker.Properties;
using Xunit;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// What the window does with a logger attached, against the logger stand-in.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        private const string AC_RECORD = "record start=2026-12-01T09:00:00 interval=1 type=0 voltage=100.0 freq=0 pf=0.80 lowcut=0.1 samples=";
        private readonly List<IDisposable> mRunning = new List<IDisposable>();
        /// <summary>
        /// The driver for the newest program run; StartApp replaces it, while older runs stay in
        /// mRunning to be disposed.
        /// </summary>
        private FormDriver mApp;

        public void Dispose()
        {
            // Reverse order: a driver started after its logger is disposed before that logger goes
            // away.
            for (int i = mRunning.Count - 1; i >= 0; i--)
            {
                mRunning[i].Dispose();
            }
            // Reload drops in-memory changes that tests make to Settings.Default, such as Node,
            // DeviceName and the log switches, so they do not leak into later tests.
            Settings.Default.Reload();
            // DeviceKind is static and set on connect; resetting it keeps the next test from
            // seeing the previous logger's kind.
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.UNIDENTIFIED;
        }

        private LoggerRun Logger(params string[] records)
        {
            LoggerRun logger = new LoggerRun(records);
            mRunning.Add(logger);
            return logger;
        }

        private FormDriver StartApp()
        {
            mApp = new FormDriver();
            mRunning.Add(mApp);
            return mApp;
        }

        /// <summary>
        /// Starts the program with a logger attached and waits until it shows the serial number.
        /// </summary>
        private FormDriver StartConnected()
        {
            StartApp();
            // A non-empty serial number shows the program has found the logger and read its
            // identity.
            FormDriver.WaitFor(() => mApp.Text("TxtSerialNo").Length > 0, "the serial number");
            // Load ends by starting the clock timer
            FormDriver.WaitFor(() => mApp.UI(() => mApp.Get<System.Timers.Timer>("mPeriodicTimer")) != null, "the end of Load");
            return mApp;
        }

        /// <summary>
        /// Returns each list row as its subitem texts followed by its checked state, "True" or
        /// "False"; it is read through UI because the ListView belongs to the UI thread.
        /// </summary>
        private string[][] ListRows()
        {
            return mApp.UI(() => mApp.Get<ListView>("LstDeviceData").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).Concat(new[] { item.Checked.ToString() }).ToArray()).ToArray());
        }

        private static string Samples(int count, float step)
        {
            // Values are i*step for i = 1..count, written with the invariant culture so the
            // decimal point stays '.'; Samples(3, 1.5f) gives "1.5,3,4.5".
            return String.Join(",", Enumerable.Range(1, count).Select(i => (i * step).ToString(CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void StartConnectsShowsTheLoggerAndListsItsRecords()
        {
            Logger("kind ZN-CTC11", "serial A123456", "battery 880",
                   AC_RECORD + "1.5,2.5,3.5",
                   "record empty",
                   "record start=2026-12-02T10:30:00 interval=2 type=1 voltage=0.5 freq=1 pf=0.90 lowcut=0.5 samples=1",
                   "record start=2026-12-03T08:00:00 interval=6 type=1 voltage=200.0 freq=1 pf=0.90 lowcut=0.5 samples=1,2");
            StartApp();

            // The unreadable slots (the empty record and the third record) are reported in one
            // message box at startup, and it must be answered before the list fills.
            Assert.Equal("2 , 3番目のデータが読み出せませんでした", mApp.AnswerMessage(DialogResult.OK));
            FormDriver.WaitFor(() => ListRows().Length == 4, "the record list");
            Assert.True(mApp.UI(() => mApp.Form.Visible));
            Assert.Equal("A123456", mApp.Text("TxtSerialNo"));
            Assert.Equal("ZN-CTC11", mApp.Text("TxtDeviceName"));
            Assert.Equal(DeviceKindEnum.ZN_CTC11, CLUDeviceInfo.DeviceKind);
            string[][] rows = ListRows();
            // End time is start + (count - 1) × interval: three samples 2 s apart end at 09:00:04,
            // 4 s after the start.
            Assert.Equal(new[] { "1", "2026/12/01 09:00:00", "2026/12/01 09:00:04", "2", "3", "True" }, rows[0]);
            // An empty slot shows dashes and is left unchecked; the unreadable third slot shows
            // dashes as well.
            Assert.Equal(new[] { "2", "----/--/-- --:--:--", "----/--/-- --:--:--", "--------", "--------", "False" }, rows[1]);
            Assert.Equal("--------", rows[2][3]);
            // Interval code 6 is listed as 60 s, so two samples end one minute after the start, at
            // 08:01:00.
            Assert.Equal(new[] { "4", "2026/12/03 08:00:00", "2026/12/03 08:01:00", "60", "2", "True" }, rows[3]);

            // empty slots cannot be checked; select all / none
            mApp.Finish(mApp.Click("BtnDataAllReject"));
            Assert.All(ListRows(), row => Assert.Equal("False", row[5]));
            mApp.Finish(mApp.Click("BtnDataAllSelect"));
            // Select all checks only the slots that hold data, so slots 2 and 3 stay unchecked.
            Assert.Equal(new[] { "True", "False", "False", "True" }, ListRows().Select(row => row[5]));
        }

        [Fact]
        public void ClockAndBatteryAreShownAndSyncSetsThePcTime()
        {
            // The logger clock is set years behind the PC, and no kind line is given.
            Logger("serial C000001", "battery 880", "clock 2020-01-01T00:00:00");
            StartConnected();

            FormDriver.WaitFor(() => mApp.Text("TxtDateTime").StartsWith("2020/01/01"), "the logger's clock");
            // A clock far from the PC time is shown on a red background.
            Assert.Equal(System.Drawing.Color.Red, mApp.UI(() => mApp.Get<Control>("TxtDateTime").BackColor));
            FormDriver.WaitFor(() => mApp.Text("TxtBatteryRemainder") == "49 %", "the battery");

            mApp.Finish(mApp.Click("BtnSetDateTime"));
            FormDriver.WaitFor(() => mApp.Text("TxtDateTime").StartsWith(DateTime.Now.ToString("yyyy/MM/dd")), "the synced clock");
            FormDriver.WaitFor(() => mApp.UI(() => mApp.Get<Control>("TxtDateTime").BackColor) != System.Drawing.Color.Red, "the clock in step");

            // exit puts the logger back to wait mode and closes the port
            mApp.Exit();
            // After Exit the command interface must report no open connection.
            Assert.False(CLUCommandIF.IsConnected);
        }

        /// <summary>
        /// Applies the settings tab to the logger, then reads them back from another mode.
        /// </summary>
        private void UploadSettingsThenReadBack()
        {
            // Started without waiting, because the upload opens a confirmation box that has to be
            // answered while the click is still running.
            IAsyncResult click = mApp.Click("BtnSettingsUpload");
            Assert.Equal("機器の設定値を変更しました。", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(click);
            // Moves the mode box away from the uploaded mode before reading back, so the checks
            // that follow prove the values came from the logger and were not left from the upload.
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex = 0));
            mApp.Finish(mApp.Click("BtnSettingsDownload"));
        }

        [Fact]
        public void SettingsAreReadThenAppliedAsAPresetModeAndAsTheUserSetting()
        {
            // Raw values from the logger: mode 5 appears as list index 4, and interval code 3
            // appears as 10 s.
            Logger("serial C000001", "settings memory=0 interval=3 mode=5 type=1 voltage=150.0 freq=1 pf=0.70 lowcut=2.5");
            StartConnected();

            mApp.Finish(mApp.Click("BtnSettingsDownload"));
            // Index 4 is the user-setting mode, whose fields take typed values.
            Assert.Equal(4, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex));
            Assert.Equal(1, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingType").SelectedIndex));
            Assert.Equal("150.0", mApp.Text("TxtDeviceSettingVoltage"));
            Assert.Equal(1, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingFreq").SelectedIndex));
            Assert.Equal("0.70", mApp.Text("TxtDeviceSettingPF"));
            Assert.Equal("10", mApp.Text("CmbDeviceSettingInterval"));
            Assert.Equal("2.5", mApp.Text("TxtDeviceSettingLowCut"));

            // preset mode 2 (3p3, 220 V, 50 Hz, PF 0.8), interval 30 s
            mApp.Finish(mApp.Start(() =>
            {
                // Setting the mode to a preset fills voltage and frequency from that preset;
                // interval index 5 is 30 s.
                mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex = 1;
                mApp.Get<ComboBox>("CmbDeviceSettingInterval").SelectedIndex = 5;
            }));
            UploadSettingsThenReadBack();
            Assert.Equal(1, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex));
            Assert.Equal("220.0", mApp.Text("TxtDeviceSettingVoltage"));
            Assert.Equal(0, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingFreq").SelectedIndex));
            Assert.Equal("30", mApp.Text("CmbDeviceSettingInterval"));

            // settings read from the logger and written back as they are keep their interval
            CLUCommandIF.Instance.SetDeviceSettingInformationCommand(CLUCommandIF.Instance.GetDeviceSettingInformationCommand());
            mApp.Finish(mApp.Click("BtnSettingsDownload"));
            Assert.Equal("30", mApp.Text("CmbDeviceSettingInterval"));

            // user setting: the fields are sent as typed
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex = 4));
            // Type focuses the box, sets the text and tabs away, so the field's leave-time check
            // runs as it would for a user.
            mApp.Finish(mApp.Type("TxtDeviceSettingVoltage", "123.4"));
            mApp.Finish(mApp.Type("TxtDeviceSettingPF", "0.57"));
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbDeviceSettingFreq").SelectedIndex = 1));
            UploadSettingsThenReadBack();
            Assert.Equal(4, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex));
            Assert.Equal("123.4", mApp.Text("TxtDeviceSettingVoltage"));
            Assert.Equal("0.57", mApp.Text("TxtDeviceSettingPF"));
            Assert.Equal(1, mApp.UI(() => mApp.Get<ComboBox>("CmbDeviceSettingFreq").SelectedIndex));
            Assert.Equal("30", mApp.Text("CmbDeviceSettingInterval"));
        }

        [Fact]
        public void SettingFieldsRefuseValuesOutOfRangeAndKeysOtherThanNumbers()
        {
            Logger("serial C000001");
            StartConnected();
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbDeviceSettingMode").SelectedIndex = 4));

            // 7000 is above the voltage range of 1.0 to 6500.0, so a message box appears and must
            // be answered before the typing action ends.
            IAsyncResult typed = mApp.Type("TxtDeviceSettingVoltage", "7000");
            Assert.Equal("入力した値が不正です。\n有効範囲：1.0～6500.0", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(typed);
            // A valid value is typed again so the voltage field is not left invalid while the next
            // field is tested.
            mApp.Finish(mApp.Type("TxtDeviceSettingVoltage", "100"));
            // 20 is just above the low-cut range of 0.1 to 19.9.
            typed = mApp.Type("TxtDeviceSettingLowCut", "20");
            Assert.Equal("入力した値が不正です。\n有効範囲：0.1～19.9", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(typed);
            mApp.Finish(mApp.Type("TxtDeviceSettingLowCut", "0.1"));

            // Raises KeyPress directly on the power-factor box for each character: '5', '.', 'a',
            // '-' and backspace.
            bool[] handled = mApp.UI(() => "5.a-\b".Select(key =>
            {
                KeyPressEventArgs press = new KeyPressEventArgs(key);
                FormDriver.Raise(mApp.Get<Control>("TxtDeviceSettingPF"), "OnKeyPress", press);
                return press.Handled;
            }).ToArray());
            // Handled = true means the key was refused: digits, the point and backspace pass,
            // while letters and '-' are refused.
            Assert.Equal(new[] { false, false, true, true, false }, handled);
        }

        [Fact]
        public void DcLoggerShowsItsZeroAdjustValueAndResetsIt()
        {
            // A DC logger; its node "05" is also put into the settings before the program starts.
            Logger("kind ZN-DCC11", "node 05", "serial D000001", "zeroadjust 0.25", "settings interval=0 mode=1 voltage=12.0 pf=1.00");
            Settings.Default["Node"] = "05";
            StartConnected();

            Assert.Equal(DeviceKindEnum.ZN_DCC11, CLUDeviceInfo.DeviceKind);
            FormDriver.WaitFor(() => mApp.Text("TxtDeviceSettingZeroAdj") == "0.25", "the zero-adjust value");
            // On this kind, interval code 0 is listed as 0.5 s.
            Assert.Equal("0.5", mApp.Text("CmbDeviceSettingInterval"));

            // The reset is expected to show 0 as soon as the click has finished.
            mApp.Finish(mApp.Click("BtnZeroAdjSettingsreset"));
            Assert.Equal("0", mApp.Text("TxtDeviceSettingZeroAdj"));
        }

        /// <summary>
        /// Saves the checked records into a folder chosen in the folder dialog, answers the
        /// completion message, and returns the folder's files sorted by name.
        /// </summary>
        private string[] Download(string folder)
        {
            IAsyncResult click = mApp.Click("BtnSaveDeviceData");
            mApp.AnswerFolder(folder);
            string done = mApp.AnswerMessage(DialogResult.OK);
            mApp.Finish(click);
            Assert.Equal("「" + folder + "」にファイル保存されました。", done);
            // Sorting makes files[i] follow the slot order, because file names end in the
            // three-digit slot number.
            return Directory.GetFiles(folder).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void CheckedRecordsAreDownloadedToCsvFilesAndAnExistingFileIsOverwrittenOnlyWhenConfirmed()
        {
            // Fifty samples give the first record more than one block of data; the third record
            // uses interval code 0.
            string first = Samples(50, 0.25f), third = Samples(3, 1.5f);
            Logger("serial A123456", AC_RECORD + first, AC_RECORD + "7,8,9",
                   "record start=2026-12-03T08:00:00 interval=0 type=1 voltage=200.0 freq=1 pf=0.90 lowcut=0.5 samples=" + third);
            StartConnected();
            // Unchecking slot 2 means only files 001 and 003 should be written.
            mApp.Finish(mApp.Start(() => mApp.Get<ListView>("LstDeviceData").Items[1].Checked = false));
            string folder = TestEnv.NewTempDir();

            string[] files = Download(folder);

            // Names are kind_serial_start-time_slot, with the start time written as yyyyMMddHHmmss
            // and the slot padded to three digits.
            Assert.Equal(new[] { "ZN-CTC11_A123456_20261201090000_001.csv", "ZN-CTC11_A123456_20261203080000_003.csv" }, files.Select(Path.GetFileName));
            // CLUData reads a saved CSV back, so this compares the stored values with the samples
            // sent.
            Assert.Equal(first.Split(',').Select(float.Parse), new CLUData(files[0]).Data);
            CLUData read = new CLUData(files[1]);
            Assert.Equal(third.Split(',').Select(float.Parse), read.Data);
            Assert.Equal("A123456", read.Header.SerialNo);
            Assert.Equal(200, read.Header.DeviceSetting.Voltage);

            // nothing checked: message
            mApp.Finish(mApp.Click("BtnDataAllReject"));
            IAsyncResult click = mApp.Click("BtnSaveDeviceData");
            Assert.Equal("保存するデータが存在しません。", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(click);

            // again into the same folder: declined for the first file, confirmed for the third
            File.WriteAllText(files[0], "kept");
            File.WriteAllText(files[1], "replaced");
            mApp.Finish(mApp.Start(() =>
            {
                mApp.Get<ListView>("LstDeviceData").Items[0].Checked = true;
                mApp.Get<ListView>("LstDeviceData").Items[2].Checked = true;
            }));
            click = mApp.Click("BtnSaveDeviceData");
            mApp.AnswerFolder(folder);
            // The first prompt (slot 001) is declined, the second (slot 003) confirmed, and the
            // last box reports completion.
            Assert.Equal("すでに 'ZN-CTC11_A123456_20261201090000_001.csv' ファイルが存在しますが上書きしますか？", mApp.AnswerMessage(DialogResult.No));
            mApp.AnswerMessage(DialogResult.Yes);
            mApp.AnswerMessage(DialogResult.OK);
            mApp.Finish(click);
            Assert.Equal("kept", File.ReadAllText(files[0]));
            Assert.Equal(third.Split(',').Select(float.Parse), new CLUData(files[1]).Data);
        }

        [Fact]
        public void BlocksArrivingBadTwiceOrInPiecesAreEachKeptOnce()
        {
            // 32 blocks: the first 30 each come first with a bad checksum, block 31 comes again after
            // its ACK, block 32 in two pieces
            string samples = Samples(32 * 32, 0.5f);
            // 32 × 32 samples fill 32 blocks; badblock entries make blocks 1 to 30 first arrive
            // with a bad checksum, dupblock repeats block 31, and splitblock sends block 32 in
            // pieces.
            Logger(new[] { "serial A123456", AC_RECORD + samples, "dupblock 31", "splitblock 32" }
                .Concat(Enumerable.Range(1, 30).Select(n => "badblock " + n)).ToArray());
            StartConnected();

            string[] files = Download(TestEnv.NewTempDir());

            // Every sample must appear exactly once and in order, despite resends, duplicates and
            // split blocks.
            Assert.Equal(samples.Split(',').Select(float.Parse), new CLUData(files[0]).Data);
        }

        [Fact]
        public void ClearAllAsksShowsTheWaitDialogEmptiesTheLoggerAndRestoresTheTimeout()
        {
            Logger("serial A123456", AC_RECORD + "1,2", AC_RECORD + "3,4");
            StartConnected();
            FormDriver.WaitFor(() => ListRows().Length == 2, "the record list");

            IAsyncResult click = mApp.Click("BtnClearDeviceData");
            // Clearing runs only after this confirmation is answered Yes.
            Assert.Equal("記録全消去します。よろしいですか？", mApp.AnswerMessage(DialogResult.Yes));
            mApp.Finish(click);

            Assert.Empty(ListRows());
            // The command interface itself must also report no record headers, not only the list.
            Assert.Empty(CLUCommandIF.Instance.GetCLUDataHeader());
            // The serial port object is private, so it is read by reflection to check that its
            // timeout is back to 1000 ms after the clear.
            Comm.SerialIF serial = (Comm.SerialIF)typeof(CLUCommandIF).GetField("mSerial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CLUCommandIF.Instance);
            Assert.Equal(1000, serial.Timeout);
        }

        /// <summary>
        /// Windows' part: WM_DEVICECHANGE with a DEV_BROADCAST_PORT holding the port name.
        /// </summary>
        private void DeviceChange(int eventCode, string portName)
        {
            // A UTF-16 name with its terminating null, as the port-name field of
            // DEV_BROADCAST_PORT expects.
            byte[] name = System.Text.Encoding.Unicode.GetBytes(portName + "\0");
            // A 12-byte header (size, device type, reserved), then the name.
            IntPtr buffer = Marshal.AllocHGlobal(12 + name.Length);
            try
            {
                // The first field is the total size of the structure, including the name.
                Marshal.WriteInt32(buffer, 0, 12 + name.Length);
                // Device type 3 is DBT_DEVTYP_PORT, which marks the structure as a port broadcast.
                Marshal.WriteInt32(buffer, 4, 3);
                Marshal.WriteInt32(buffer, 8, 0);
                Marshal.Copy(name, 0, buffer + 12, name.Length);
                mApp.UI(() =>
                {
                    // 0x0219 is WM_DEVICECHANGE, and the event code goes in wParam; WndProc is
                    // called on the UI thread through reflection, because no real device broadcast
                    // arrives here.
                    Message m = Message.Create(mApp.Form.Handle, 0x0219, (IntPtr)eventCode, buffer);
                    typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mApp.Form, new object[] { m });
                });
            }
            finally
            {
                // Freed only after UI returns, which is after the window has finished reading the
                // structure.
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void AnArrivingPortIsConnectedAndItsRemovalResetsTheWindowToTheTray()
        {
            StartApp();
            // With no logger present at startup, the program hides its window to the tray.
            FormDriver.WaitFor(() => mApp.UI(() => !mApp.Form.Visible), "the window in the tray");
            LoggerRun logger = Logger("serial A123456", AC_RECORD + "1,2");

            // 0x8000 is DBT_DEVICEARRIVAL: the window connects to the new port and shows itself.
            DeviceChange(0x8000, logger.Port);

            Assert.True(mApp.UI(() => mApp.Form.Visible));
            Assert.Equal("A123456", mApp.Text("TxtSerialNo"));
            Assert.Single(ListRows());

            // 0x8004 is DBT_DEVICEREMOVECOMPLETE; removing an unrelated port must leave the
            // connection alone.
            DeviceChange(0x8004, "/dev/other");
            Assert.Equal("A123456", mApp.Text("TxtSerialNo"));

            // Removing the logger's own port clears every field and the list.
            DeviceChange(0x8004, logger.Port);
            Assert.Equal("", mApp.Text("TxtSerialNo"));
            Assert.Empty(ListRows());
            Assert.Equal("", mApp.Text("TxtDeviceName"));
            Assert.Equal("---%", mApp.Text("TxtBatteryRemainder"));
            // The code then minimizes the window, and its Resize handler hides it to the tray once
            // WindowState reads Minimized; Mono's X11 driver reads a shown window's state back from
            // the X server, where it stays Normal, so that last step is not observable here.
        }

        [Fact]
        public void TraceAndErrorLogsAreWrittenWhenTheSettingsSwitchThemOn()
        {
            // The shared application-data folder where the program writes its daily log.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TELBEZOManagerLog");
            string log = Path.Combine(folder, DateTime.Now.ToString("yyyy_MM_dd") + "_TraceWriter.log");
            // Any log from an earlier run is removed, so the existence check below means
            // something.
            File.Delete(log);
            // The fault produces an end-code error from the logger, which gives the error log
            // something to record.
            Logger("serial A123456", "fault 0701 end=0F");
            StartConnected();
            mApp.Dispose();
            // With both log switches off by default, nothing is written.
            Assert.False(File.Exists(log));

            Settings.Default["IsOutPutProcessingLog"] = true;
            Settings.Default["IsOutPutErrorLog"] = true;
            // A second run reads the changed settings at startup.
            StartConnected();
            // Waits for the end-code error, then checks that trace lines for command creation,
            // sending and receiving are there as well.
            FormDriver.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("終了コード異常：0F"), "the error log");
            string text = File.ReadAllText(log);
            Assert.Contains("動作モード変更コマンドを生成します。", text);
            Assert.Contains("[送信]", text);
            Assert.Contains("[受信]", text);
        }

        [Fact]
        public void RenamedAdapterIsFoundOnlyUnderItsNewName()
        {
            LoggerRun logger = Logger("serial R000001");
            new USBDriverAccess(0x10C4, 0xEA61, "Field Logger").WriteDevice();
            Assert.Equal(new[] { logger.Port, "10C4", "EA61", "Field Logger" }, File.ReadAllLines(logger.AdapterFile));

            // The program searches by the name in its DeviceName setting, so with the default name
            // it finds nothing and goes to the tray.
            StartApp();
            FormDriver.WaitFor(() => mApp.UI(() => !mApp.Form.Visible), "the window in the tray");
            Assert.Equal("", mApp.Text("TxtSerialNo"));
            mApp.Dispose();

            // Once the setting matches the new name, the adapter is found and connected.
            Settings.Default["DeviceName"] = "Field Logger";
            StartConnected();
            Assert.Equal("R000001", mApp.Text("TxtSerialNo"));
        }

        [Fact]
        public void SilentLoggerGetsThePowerOffMessageAndTheTray()
        {
            Logger("silent");
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            StartApp();

            // three tries (ReciveRetryCount) of 1000 ms (Timeout) each before giving up
            Assert.StartsWith("接続機器の電源が入っていないかREC中である可能性があります。", mApp.AnswerMessage(DialogResult.OK));
            // The message may appear only after every retry has timed out.
            Assert.True(watch.ElapsedMilliseconds >= 3000, watch.ElapsedMilliseconds + " ms");
            // After the message, the window is hidden and only the tray icon remains visible.
            FormDriver.WaitFor(() => mApp.UI(() => !mApp.Form.Visible && mApp.Get<NotifyIcon>("IconCLUManager").Visible), "the window in the tray");
        }

        [Theory]
        [InlineData("fault 0701 bcc", "BCC異常：BCC_ERROR")]
        [InlineData("fault 0701 nobcc", "日時取得コマンド送受信に失敗しました。")]
        [InlineData("fault 0701 end=0F", "終了コード異常：0F")]
        [InlineData("fault 0701 response=1001", "レスポンスコード異常：1001")]
        public void ABadReplyIsRaised(string fault, string message)
        {
            Logger("serial A123456", fault);
            StartConnected();

            // Each fault makes the date-time command throw a plain Exception, whose message names
            // the error; a reply without a BCC is reported as a general send/receive failure.
            Exception ex = Assert.Throws<Exception>(() => CLUCommandIF.Instance.GetDateTimeCommand());
            Assert.Equal(message, ex.Message);
        }
    }
}
