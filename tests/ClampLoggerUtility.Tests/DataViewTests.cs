/*
 * Drives the main form through FormDriver: an action that opens a dialog is started with Click,
 * Type or Start, the file or message dialog is answered, and Finish is called on the returned
 * IAsyncResult, while control text and private fields are read by name. WriteRecord produces input
 * files with the same CLUData writer the program uses. The tests cover the tray start, opening AC
 * and DC records, editing measurement parameters against the chart's values, drag zoom, and saving
 * and printing a report. Dispose closes the driven program and resets the static device kind that
 * some tests change.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CLUCommand;
using Xunit;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// The main window without a logger: tray, exit, and the data view (open, edit, save, report,
    /// print, chart zoom).
    /// </summary>
    public class DataViewTests : IDisposable
    {
        private readonly string mDir = TestEnv.NewTempDir();
        private FormDriver mApp;

        public void Dispose()
        {
            if (mApp != null)
            {
                mApp.Dispose();
            }
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.UNIDENTIFIED;
        }

        /// <summary>
        /// Without a logger the program starts hidden in the tray, as the first test shows, so the
        /// Open menu item is clicked to show the window before any button is used.
        /// </summary>
        private FormDriver StartRestored()
        {
            mApp = new FormDriver();
            mApp.Finish(mApp.ClickMenu("c_OpenToolStripMenuItem"));
            return mApp;
        }

        /// <summary>
        /// A record file as the program writes it.
        /// </summary>
        private string WriteRecord(DeviceKindEnum kind, DeviceSettingInformation.TypeT type, double voltage, double pf, float[] samples)
        {
            // The kind decides how the record is written (a DC kind writes dashes for type, PF and
            // frequency), so it is set only while writing and then put back.
            DeviceKindEnum current = CLUDeviceInfo.DeviceKind;
            CLUDeviceInfo.DeviceKind = kind;
            DeviceSettingInformation setting = new DeviceSettingInformation(type, voltage, DeviceSettingInformation.FreqT.Freq50, pf, DeviceSettingInformation.IntervalT.Interval10s, 0.1, DeviceSettingInformation.MemoryT.EndStop);
            // A GUID in the name keeps files apart when one test writes several records.
            string file = Path.Combine(mDir, "record" + Guid.NewGuid().ToString("N") + ".csv");
            CLUDataFileTests.MakeRecord("S000001", new DateTime(2026, 2, 3, 4, 5, 0), setting, samples).WriteFile(file);
            CLUDeviceInfo.DeviceKind = current;
            return file;
        }

        private void OpenFile(string file)
        {
            IAsyncResult click = mApp.Click("BtnFileOpen");
            mApp.AnswerFile("openFileDialog1", file);
            mApp.Finish(click);
        }

        private double[] ChartValues()
        {
            // Empty points are skipped and values rounded to four decimals, so √3 results such as
            // 1.7321 compare exactly.
            return mApp.UI(() => mApp.Get<Chart>("ChtDeviceData").Series["ChtSeries"].Points.Where(p => !p.IsEmpty).Select(p => Math.Round(p.YValues[0], 4)).ToArray());
        }

        private CLUData Data()
        {
            return mApp.UI(() => mApp.Get<CLUData>("mData"));
        }

        [Fact]
        public void StartWithoutALoggerGoesToTheTrayOpenRestoresAndExitAsksFirst()
        {
            mApp = new FormDriver();
            // Nothing else signals that the tray start is done, so the test polls until the form
            // is hidden and the tray icon visible.
            FormDriver.WaitFor(() => mApp.UI(() => !mApp.Form.Visible && mApp.Get<NotifyIcon>("IconCLUManager").Visible), "the window in the tray");

            mApp.Finish(mApp.ClickMenu("c_OpenToolStripMenuItem"));
            Assert.True(mApp.UI(() => mApp.Form.Visible && mApp.Form.WindowState == FormWindowState.Normal));
            Assert.False(mApp.UI(() => mApp.Get<NotifyIcon>("IconCLUManager").Visible));
            FormDriver.WaitFor(() => mApp.Text("TxtBatteryRemainder") == "---%", "battery dashes");
            Assert.Equal("----/--/-- --:--:--", mApp.Text("TxtDateTime"));

            mApp.ClickMenu("c_CloseToolStripMenuItem");
            // AnswerMessage returns the message text while answering No, and the program must
            // still be running afterwards.
            Assert.Equal("Clamp Logger Utilityを終了しますか？", mApp.AnswerMessage(DialogResult.No));
            Assert.True(mApp.IsRunning);
            mApp.Exit();
            Assert.False(mApp.IsRunning);
        }

        [Fact]
        public void OpenedAcFileShowsItsHeaderAndChartsPowerInKilowatts()
        {
            // Written with kind UNIDENTIFIED; at 200 V and PF 0.5 with Type1p2 the chart shows
            // current × 200 × 0.5 / 1000, so 10 A gives 1.0, and three samples 10 s apart end 20 s
            // after the start.
            string file = WriteRecord(DeviceKindEnum.UNIDENTIFIED, DeviceSettingInformation.TypeT.Type1p2, 200, 0.5, new float[] { 10f, 20f, 5f });
            StartRestored();

            OpenFile(file);

            Assert.Equal("2026/02/03 04:05:00", mApp.Text("LblBeginDateTimeValue"));
            Assert.Equal("2026/02/03 04:05:20", mApp.Text("LblEndDateTimeValue"));
            Assert.Equal("3", mApp.Text("LblDataCount"));
            Assert.Equal("200.0", mApp.Text("TxtMeasurementParamsVoltage"));
            Assert.Equal("0.50", mApp.Text("TxtMeasurementParamsPF"));
            Assert.Equal(new double[] { 1.0, 2.0, 0.5 }, ChartValues());
            Assert.True(mApp.UI(() => mApp.Get<Button>("BntSaveToFile").Enabled));
        }

        [Fact]
        public void OpenedDcFileChartsCurrent()
        {
            string file = WriteRecord(DeviceKindEnum.ZN_DCC11, DeviceSettingInformation.TypeT.Type1p2, 12, 1.0, new float[] { 1.5f, 2.5f });
            StartRestored();
            // The kind is changed after the program has started but before opening, and the chart
            // then shows the stored currents unchanged.
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_DCC11;

            OpenFile(file);

            Assert.Equal("2", mApp.Text("LblDataCount"));
            Assert.Equal(new double[] { 1.5, 2.5 }, ChartValues());
        }

        [Fact]
        public void EditedParametersUpdateHeaderAndChartAndOutOfRangeValuesAreRefused()
        {
            string file = WriteRecord(DeviceKindEnum.UNIDENTIFIED, DeviceSettingInformation.TypeT.Type1p2, 100, 1.0, new float[] { 10f, 20f });
            StartRestored();
            OpenFile(file);
            // Mode index 4 is selected first, after which typed values take effect: 200 V with PF
            // 1.0 gives 10 × 200 × 1.0 / 1000 = 2.0.
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbMeasurementParamsMode").SelectedIndex = 4));

            mApp.Finish(mApp.Type("TxtMeasurementParamsVoltage", "200"));
            Assert.Equal(new double[] { 2.0, 4.0 }, ChartValues());

            mApp.Finish(mApp.Type("TxtMeasurementParamsPF", "0.5"));
            Assert.Equal(new double[] { 1.0, 2.0 }, ChartValues());

            // Type index 1 adds the √3 factor: 10 × 200 × 0.5 × 1.7320508 / 1000 = 1.7321.
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbMeasurementParamsType").SelectedIndex = 1));
            Assert.Equal(new double[] { 1.7321, 3.4641 }, ChartValues());

            // Each refused value brings up a message and the stored setting keeps its last valid
            // value; typing the valid value again leaves the chart as it was.
            IAsyncResult typed = mApp.Type("TxtMeasurementParamsVoltage", "");
            Assert.Equal("値が入力されていません。\n有効範囲：1.0～6500.0", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(typed);
            Assert.Equal(200, Data().Header.DeviceSetting.Voltage);
            mApp.Finish(mApp.Type("TxtMeasurementParamsVoltage", "200"));
            typed = mApp.Type("TxtMeasurementParamsPF", "1.5");
            Assert.Equal("入力した値が不正です。\n有効範囲：0.01～1.00", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(typed);
            Assert.Equal(0.5, Data().Header.DeviceSetting.PF);
            mApp.Finish(mApp.Type("TxtMeasurementParamsPF", "0.5"));
            Assert.Equal(new double[] { 1.7321, 3.4641 }, ChartValues());

            // mode 2: 3p3, 220 V, PF 0.8
            mApp.Finish(mApp.Start(() => mApp.Get<ComboBox>("CmbMeasurementParamsMode").SelectedIndex = 1));
            Assert.Equal("220.0", mApp.Text("TxtMeasurementParamsVoltage"));
            Assert.Equal("0.80", mApp.Text("TxtMeasurementParamsPF"));
            // 10 × 220 × 0.8 × 1.7320508 / 1000 = 3.0484, and twice that for 20.
            Assert.Equal(new double[] { 3.0484, 6.0968 }, ChartValues());

            string saved = Path.Combine(mDir, "saved.csv");
            IAsyncResult click = mApp.Click("BntSaveToFile");
            mApp.AnswerFile("saveFileDialog1", saved);
            mApp.Finish(click);
            // The saved file keeps the raw currents 10 and 20 while its header carries the edited
            // voltage, PF and type.
            CLUData read = new CLUData(saved);
            Assert.Equal(220, read.Header.DeviceSetting.Voltage);
            Assert.Equal(0.8, read.Header.DeviceSetting.PF);
            Assert.Equal(DeviceSettingInformation.TypeT.Type3p3, read.Header.DeviceSetting.Type);
            Assert.Equal(new float[] { 10f, 20f }, read.Data.ToArray());
        }

        [Fact]
        public void DragZoomsTheTimeAxisAndRightClickShowsAllAgain()
        {
            string file = WriteRecord(DeviceKindEnum.UNIDENTIFIED, DeviceSettingInformation.TypeT.Type1p2, 100, 1.0, Enumerable.Range(1, 20).Select(i => (float)i).ToArray());
            StartRestored();
            OpenFile(file);
            Chart chart = mApp.Get<Chart>("ChtDeviceData");
            Axis axisX = mApp.UI(() => chart.ChartAreas[0].AxisX);

            mApp.UI(() =>
            {
                // The drag runs from pixel X 100 to 160 inside the plot area, which starts 70
                // pixels in, so the 60-pixel span passes the chart's 2-pixel threshold and zooms.
                FormDriver.Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                FormDriver.Raise(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 160, 100, 0));
                FormDriver.Raise(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 160, 100, 0));
            });
            Assert.True(mApp.UI(() => axisX.ScaleView.IsZoomed));

            // Chart's own overrides act only on button down, move and up, so clearing the zoom on
            // a right click comes from a handler of the chart's MouseClick event.
            mApp.UI(() => FormDriver.Raise(chart, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 130, 100, 0)));
            Assert.False(mApp.UI(() => axisX.ScaleView.IsZoomed));
        }

        [Fact]
        public void ReportIsSavedAsPdfAndPrintedToTheDefaultPrinter()
        {
            string file = WriteRecord(DeviceKindEnum.UNIDENTIFIED, DeviceSettingInformation.TypeT.Type1p2, 100, 0.8, new float[] { 3f, 4f, 5f });
            StartRestored();
            OpenFile(file);

            // a report that cannot be written gets the failure message alone
            IAsyncResult click = mApp.Click("BntImageFileToFile");
            // A path inside a directory that does not exist makes the save fail, and the failure
            // message is the only message answered before Finish.
            mApp.AnswerFile("saveFileDialog1", Path.Combine(mDir, "missing", "report.pdf"));
            Assert.Equal("レポート保存に失敗しました", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(click);

            string pdf = Path.Combine(mDir, "report.pdf");
            click = mApp.Click("BntImageFileToFile");
            mApp.AnswerFile("saveFileDialog1", pdf);
            Assert.Equal("保存完了しました。", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(click);
            string content = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
            Assert.Contains("Serial No. : S000001", content);
            Assert.Matches(@"/Width 1000[\s\S]{0,200}/Height 500|/Height 500[\s\S]{0,200}/Width 1000", content);
            Assert.True(mApp.UI(() => mApp.Form.Visible));

            // the PDF printer (cups-pdf) writes into ~/PDF
            string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(printed);
            // One second earlier so a PDF stamped within the same second as the click still counts
            // as new.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // the designer keeps the print button hidden (Visible = false); its Click runs the print
            click = mApp.Start(() => FormDriver.Raise(mApp.Get<Button>("BntPrintToFile"), "OnClick", EventArgs.Empty));
            // The first message names the default printer and asks for confirmation; answering Yes
            // lets printing go ahead, and a completion message follows.
            Assert.StartsWith("標準プリンタ(", mApp.AnswerMessage(DialogResult.Yes));
            Assert.Equal("プリンタへ出力しました。", mApp.AnswerMessage(DialogResult.OK));
            mApp.Finish(click);
            // Printing finishes outside the program, so the test polls for a PDF newer than
            // before, with 60000 as the wait limit.
            FormDriver.WaitFor(() => Directory.GetFiles(printed, "*.pdf").Any(f => File.GetLastWriteTime(f) > before), "the printed PDF", 60000);
        }
    }
}
