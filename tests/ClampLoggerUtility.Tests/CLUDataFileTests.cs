/*
 * Round-trips record files through CLUData: MakeRecord packs float samples into the raw byte form
 * the CLUData constructor takes, WriteFile writes the CSV, and the path constructor parses it
 * back, while the tests check header fields, samples and selected cells of the written text. Other
 * tests feed altered header lines to the reader, save a report PDF from a record and a bitmap, and
 * switch device modes. Several tests set the static CLUDeviceInfo.DeviceKind, which changes what
 * WriteFile writes and which modes are allowed, so Dispose puts it back to UNIDENTIFIED after each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using CLUCommand;
using ReportControl;
using Xunit;

namespace ClampLoggerUtility.Tests
{
    /// <summary>
    /// Record files (CLUData with default.csv), the report PDF and the device setting modes.
    /// </summary>
    public class CLUDataFileTests : IDisposable
    {
        /// <summary>
        /// A fresh temporary directory per test, since xUnit builds a new instance of the class for
        /// each test.
        /// </summary>
        private readonly string mDir = TestEnv.NewTempDir();

        public void Dispose()
        {
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.UNIDENTIFIED;
        }

        internal static CLUData MakeRecord(string serial, DateTime start, DeviceSettingInformation setting, float[] samples)
        {
            // Four bytes per sample, written by BitConverter in the machine's byte order; 4
            // samples give a 16-byte buffer, while the header's count is the sample count, not the
            // byte count.
            byte[] raw = new byte[samples.Length * 4];
            for (int i = 0; i < samples.Length; i++)
            {
                BitConverter.GetBytes(samples[i]).CopyTo(raw, i * 4);
            }
            return new CLUData(new CLUDataHeader(serial, start, samples.Length, setting), raw);
        }

        [Fact]
        public void AcRecordWrittenWithTheTemplateReadsBackTheSameHeaderAndSamples()
        {
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_CTC11;
            DeviceSettingInformation setting = new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type3p3, 220, DeviceSettingInformation.FreqT.Freq60, 0.9, DeviceSettingInformation.IntervalT.Interval5s, 1.5, DeviceSettingInformation.MemoryT.EndStop);
            float[] samples = { 1.25f, 10.5f, 0.125f, 3f };
            string file = Path.Combine(mDir, "ac.csv");

            MakeRecord("A123456", new DateTime(2026, 1, 2, 3, 4, 5), setting, samples).WriteFile("A123456", file);
            CLUData read = new CLUData(file);

            Assert.Equal("A123456", read.Header.SerialNo);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), read.Header.StartDateTime);
            // EndDateTime is the start plus (count − 1) intervals: 3 × 5 s after 03:04:05 is
            // 03:04:20.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 20), read.Header.EndDateTime);
            Assert.Equal(4, read.Header.DataCount);
            Assert.Equal(DeviceSettingInformation.IntervalT.Interval5s, read.Header.DeviceSetting.Interval);
            Assert.Equal(DeviceSettingInformation.TypeT.Type3p3, read.Header.DeviceSetting.Type);
            Assert.Equal(DeviceSettingInformation.FreqT.Freq60, read.Header.DeviceSetting.Freq);
            Assert.Equal(220, read.Header.DeviceSetting.Voltage);
            Assert.Equal(0.9, read.Header.DeviceSetting.PF);
            Assert.Equal(1.5, read.Header.DeviceSetting.LowCut);
            Assert.Equal(samples, read.Data.ToArray());
            // power column: 10.5 A x 220 V x 0.9 x √3 / 1000
            string[] secondRow = File.ReadAllLines(file)[8].Split(',');
            Assert.Equal("3.601", secondRow[4]);
        }

        [Fact]
        public void DcRecordIsWrittenWithDashesAndMillisecondTimesAndReadsBack()
        {
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_DCC11;
            DeviceSettingInformation setting = new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type1p2, 24, DeviceSettingInformation.FreqT.Freq50, 1.0, DeviceSettingInformation.IntervalT.Interval500ms, 0, DeviceSettingInformation.MemoryT.EndStop);
            float[] samples = { 2.5f, 2.75f, 3f };
            string file = Path.Combine(mDir, "dc.csv");

            MakeRecord("D765432", new DateTime(2026, 5, 6, 7, 8, 9), setting, samples).WriteFile("D765432", file);

            string[] lines = File.ReadAllLines(file);
            string[] circuit = lines[5].Split(',');
            Assert.Equal("---", circuit[4]);
            Assert.Equal("24.00", circuit[10]);
            Assert.Equal("---", circuit[12]);
            Assert.Equal("---", circuit[14]);
            // The second row is 500 ms after the start, with current 2.750 and power 2.75 × 24 /
            // 1000 = 0.066.
            Assert.StartsWith("2026/05/06,07:08:09.500,L,2.750,0.066,", lines[8]);

            CLUData read = new CLUData(file);
            Assert.Equal("D765432", read.Header.SerialNo);
            Assert.Equal(DeviceSettingInformation.IntervalT.Interval500ms, read.Header.DeviceSetting.Interval);
            // Three samples 500 ms apart end 1 s after 07:08:09.
            Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 10), read.Header.EndDateTime);
            Assert.Equal(24, read.Header.DeviceSetting.Voltage);
            Assert.Equal(1.0, read.Header.DeviceSetting.PF);
            Assert.Equal(samples, read.Data.ToArray());
        }

        /// <summary>
        /// Each case writes a valid two-sample file, then replaces the line at lineIndex with
        /// badLine; whichever line is broken, the CLUData constructor throws a plain Exception with
        /// the same message.
        /// </summary>
        [Theory]
        [InlineData(0, "#OTHER,EQUO")]
        [InlineData(1, "#A123456,62,0,0,0,NORM,0,3")]
        [InlineData(1, "#A123456,63,0,0,0,IDLE,0,3")]
        [InlineData(5, "#CH,1,ON,TYPE,2P4,SENSOR,CT,USE,1,VOLT,100.00,PF,0.80,FREQ,50Hz,RANGE,200,LOWCUT,0.10")]
        [InlineData(5, "#CH,1,ON,TYPE,1P2,SENSOR,CT,USE,1,VOLT,100.00,PF,0.80,FREQ,55Hz,RANGE,200,LOWCUT,0.10")]
        [InlineData(6, "#TIME,DATE")]
        public void HeaderThatReadFileHeaderRejectsGivesTheReadFailure(int lineIndex, string badLine)
        {
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_CTC11;
            DeviceSettingInformation setting = new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type1p2, 100, DeviceSettingInformation.FreqT.Freq50, 0.8, DeviceSettingInformation.IntervalT.Interval1s, 0.1, DeviceSettingInformation.MemoryT.EndStop);
            string file = Path.Combine(mDir, "bad.csv");
            MakeRecord("A123456", new DateTime(2026, 1, 1), setting, new float[] { 1f, 2f }).WriteFile("A123456", file);
            string[] lines = File.ReadAllLines(file);
            lines[lineIndex] = badLine;
            File.WriteAllLines(file, lines);

            Exception ex = Assert.Throws<Exception>(() => new CLUData(file));
            Assert.Equal("ファイル出力に失敗しました。", ex.Message);
        }

        [Fact]
        public void ReportSaveWritesAPdfHoldingTheRecordAndTheChartImage()
        {
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_CTC11;
            DeviceSettingInformation setting = new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type1p2, 100, DeviceSettingInformation.FreqT.Freq50, 0.8, DeviceSettingInformation.IntervalT.Interval10s, 0.1, DeviceSettingInformation.MemoryT.EndStop);
            CLUData data = MakeRecord("R246801", new DateTime(2026, 3, 4, 5, 6, 7), setting, new float[] { 1f, 2f, 3f });
            string file = Path.Combine(mDir, "report.pdf");

            using (Bitmap chart = new Bitmap(1000, 500))
            {
                using (Graphics g = Graphics.FromImage(chart))
                {
                    g.Clear(Color.Blue);
                }
                // The first argument is empty, and the chart image is a solid blue 1000 × 500
                // bitmap whose size the PDF's image dictionary must carry.
                new CLUViewerReportControl().Save("", data, chart, file);
            }

            // The bytes are read as ASCII so the plain text and the image's /Width and /Height
            // keys can be searched; the pattern accepts either key order and some bytes between
            // them.
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF-", pdf);
            Assert.Contains("Serial No. : R246801", pdf);
            Assert.Contains("Start : 2026/03/04 05:06:07", pdf);
            Assert.Contains("Count : 3", pdf);
            Assert.Matches(@"/Width 1000\s*/Height 500|/Height 500\s*/Width 1000|/Width 1000[\s\S]{0,200}/Height 500", pdf);
        }

        [Fact]
        public void ModeSetterAppliesPresetsAndRefusesAModeTheKindLacks()
        {
            DeviceSettingInformation setting = new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type1p2, 123, DeviceSettingInformation.FreqT.Freq50, 0.5, DeviceSettingInformation.IntervalT.Interval1s, 0.1, DeviceSettingInformation.MemoryT.EndStop);

            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_CTC11;
            // Under ZN_CTC11, Mode4 overwrites type, voltage, frequency and PF with its preset
            // values.
            setting.Mode = (int)DeviceSettingInformation.DeviceSettingModeT.Mode4;
            Assert.Equal(DeviceSettingInformation.TypeT.Type3p3, setting.Type);
            Assert.Equal(220, setting.Voltage);
            Assert.Equal(DeviceSettingInformation.FreqT.Freq60, setting.Freq);
            Assert.Equal(0.8, setting.PF);
            // Mode5 leaves a voltage set by hand in place, so not every mode presets the voltage.
            setting.Voltage = 150;
            setting.Mode = (int)DeviceSettingInformation.DeviceSettingModeT.Mode5;
            Assert.Equal(150, setting.Voltage);

            // After the kind changes, the same object takes ZN_DCC11's Mode2 preset, and Mode4,
            // accepted under ZN_CTC11, is refused with a plain Exception.
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.ZN_DCC11;
            setting.Mode = (int)DeviceSettingInformation.DeviceSettingModeT.Mode2;
            Assert.Equal(24, setting.Voltage);
            Assert.Equal(1.0, setting.PF);
            Exception ex = Assert.Throws<Exception>(() => setting.Mode = (int)DeviceSettingInformation.DeviceSettingModeT.Mode4);
            Assert.Equal("設定できないモードです。", ex.Message);
        }
    }
}
