/*
 * Holds one recording of current samples with its header, and turns it into power and
 * running-total series and back into CSV text. Samples enter either from a device byte block of
 * 4-byte floats or from a CSV file. For a file, ReadFile parses a seven-line header and then dated
 * rows whose fourth field is the current. WriteFile rebuilds that layout from the '#' lines of a
 * template file plus one computed row per sample. The power, total and timestamp formulas branch
 * on the static CLUDeviceInfo.DeviceKind, so that kind must be set before reading, computing or
 * writing.
 */
using CLUCommand;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

namespace CLUCommand
{
    /// <summary>
    /// CLU から取得したデータ
    /// </summary>
    public class CLUData
    {
        /// <summary>
        /// Replaced as a whole by ReadFile and by the constructors that build data. The
        /// parameterless constructor leaves this and mData null, so other members need one of those
        /// paths first.
        /// </summary>
        private CLUDataHeader mHeader;
        /// <summary>
        /// One value per sample, in recording order; the index is also the timestamp step WriteFile
        /// uses for each row.
        /// </summary>
        private List<float> mData;

        /// <summary>
        /// ヘッダ情報
        /// </summary>
        public CLUDataHeader Header
        {
            get
            {
                return mHeader;
            }
        }

        /// <summary>
        /// データ情報
        /// </summary>
        public List<float> Data
        {
            get
            {
                return mData;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CLUData()
        {
        }

        /// <summary>
        /// ファイル名から読み出し
        /// </summary>
        public CLUData(string inFileName)
        {
            // Any read or parse failure surfaces here as the single generic exception that
            // ReadFile throws.
            this.ReadFile(inFileName);
        }

        /// <summary>
        /// ヘッダ、データ情報から生成
        /// </summary>
        public CLUData(CLUDataHeader inHeader, byte[] inData)
        {
            // The header is copied, so later changes to the caller's header or its device setting
            // do not reach this object.
            mHeader = new CLUDataHeader(inHeader);
            mData = new List<float>();

            // Reads DataCount groups of four bytes, so inData must hold 4 × DataCount bytes unless
            // the end marker appears earlier. The header's DataCount keeps the value given even
            // when the loop stops early.
            for (int ix = 0; ix < inHeader.DataCount; ix++)
            {
                // A group whose four bytes are all 0x1a ends the data; the samples read before it
                // are kept.
                if (inData[ix * 4] == 0x1a && inData[ix * 4 + 1] == 0x1a && inData[ix * 4 + 2] == 0x1a && inData[ix * 4 + 3] == 0x1a)
                {
                    break;
                }

                // A NaN sample aborts the whole conversion instead of being stored.
                if (float.IsNaN(BitConverter.ToSingle(inData, ix * 4)))
                {
                    throw new Exception("データの展開に失敗しました。");
                }
                    
                mData.Add(BitConverter.ToSingle(inData, ix * 4));
            }
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public CLUData(CLUData inData)
        {
            // Both the header, including its device setting, and the sample list are copied, so
            // either object can change without affecting the other.
            mHeader = new CLUDataHeader(inData.Header);
            mData = new List<float>(inData.mData);
        }

        /// <summary>
        /// 電流値配列を取得
        /// </summary>
        public double[] GetElectricCurr()
        {
            // Widens each float sample to double without scaling, e.g. 2.5f gives 2.5.
            double[] data = new double[mData.Count];

            for (int ix = 0; ix < data.Length; ix++)
            {
                data[ix] = mData[ix];
            }
            
            return data;
        }

        /// <summary>
        /// 電力値配列を取得
        /// </summary>
        public double[] GetElectricPower()
        {
            // Each sample becomes a power value divided by 1000; the formula is chosen by device
            // kind, checked for every sample.
            double[] data = new double[mData.Count];

            for (int ix = 0; ix < data.Length; ix++)
            {
                // UNIDENTIFIED and ZN_CTC11 use current × voltage × power factor. Example: 5 at
                // 100 V and PF 0.8 gives 400, which becomes 0.4 after the division below.
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
			        data[ix] = mData[ix] * mHeader.DeviceSetting.Voltage * mHeader.DeviceSetting.PF;

			        // Three-phase three-wire multiplies by √3: 5 at 200 V and PF 0.8 gives 800 ×
			        // 1.732 ≈ 1385.6, which becomes about 1.386.
			        if (mHeader.DeviceSetting.Type == DeviceSettingInformation.TypeT.Type3p3)
			        {
				        data[ix] *= Math.Sqrt(3);
			        }
                }
                else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
			        // ZN_DCC11 ignores the power factor: 2 at 24 V gives 48, which becomes 0.048.
			        data[ix] = mData[ix] * mHeader.DeviceSetting.Voltage;
                }
                else
                {
                    // Any other kind yields zeros rather than throwing.
                    data[ix] = 0;
                }

                // Applied after every branch, including the zero case.
                data[ix] = data[ix] / 1000.0;
            }
            
            return data;
        }

	    /// <summary>
	    /// 積算電力値配列を取得
	    /// </summary>
	    /// <param name="inErectricPower">電力値</param>
	    public double[] GetTotalElectricPower(double[] inErectricPower)
	    {
            // Null is rejected; an empty array returns an empty result.
            if (inErectricPower==null)
            {
                throw new Exception("積算電力値が計算できません。");
            }

            double[] data = new double[inErectricPower.Length];

            for (int ix = 0; ix < inErectricPower.Length; ix ++)
            {
                if (ix == 0)
                {
                    // Each sample contributes power × interval / 3600. Example: 0.4 at a 60 s
                    // interval adds 0.4 / 3600 × 60 ≈ 0.00667, so the totals run 0.00667, 0.01333,
                    // and so on.
                    data[ix] = inErectricPower[ix] / 3600.0 * mHeader.DeviceSetting.IntervalSecond;
                }
                else
                {
                    // Running sum: each entry is the previous entry plus this sample's share, so
                    // the last entry is the total for the whole series.
                    data[ix] = data[ix - 1] + inErectricPower[ix] / 3600.0 * mHeader.DeviceSetting.IntervalSecond;
                }
            }
            
            return data;
	    }

        /// <summary>
        /// 積算電流値配列を取得
        /// </summary>
        /// <param name="inCurrentData">電流値</param>
        public double[] GetTotalCurrent(double[] inCurrentData)
        {
            // Null is rejected, and an empty array returns an empty result.
            if (inCurrentData == null)
            {
                throw new Exception("積算電力値が計算できません。");
            }

            double[] data = new double[inCurrentData.Length];

            for (int ix = 0; ix < inCurrentData.Length; ix++)
            {
                if (ix == 0)
                {
                    // Same integration as GetTotalElectricPower, applied to current values: 5 at a
                    // 2 s interval adds 5 / 3600 × 2 ≈ 0.00278 per sample.
                    data[ix] = inCurrentData[ix] / 3600.0 * mHeader.DeviceSetting.IntervalSecond;
                }
                else
                {
                    data[ix] = data[ix - 1] + inCurrentData[ix] / 3600.0 * mHeader.DeviceSetting.IntervalSecond;
                }
            }

            return data;
        }

        /// <summary>
        /// ファイルからの取り出し
        /// </summary>
        public void ReadFile(string inFileName)
        {
            // Every exception inside, including the header FormatExceptions, is written to Trace
            // and replaced by one generic exception, so callers cannot tell which check failed.
            try
            {
                // Reads with Encoding.Default, so how the text is decoded depends on the
                // platform's default encoding.
                using (StreamReader sr = new StreamReader(inFileName, Encoding.Default))
                {
                    // ヘッダー情報
                    mHeader = this.ReadFileHeader(sr);

                    DateTime startDT;
                    double interval;
                     
                    // Reads the rest of the same reader, so the header must be read first to leave
                    // the stream at the first data row.
                    mData = this.ReadFileBody(sr, out startDT, out interval);

                    // The header parser leaves placeholders for count, interval and start time;
                    // here they are replaced with values measured from the rows.
                    mHeader.DataCount = mData.Count;
                    // The setter snaps the measured interval to an IntervalT step. 2.0 becomes
                    // Interval2s and 45 becomes Interval30s. Anything below 0.5, including the 0
                    // left by a file with fewer than two rows, becomes Interval60s.
                    mHeader.DeviceSetting.IntervalSecond = interval;
                    mHeader.StartDateTime = startDT;
                    // Uses the snapped interval, not the measured one. Example: 10 rows at 2 s end
                    // 18 s after the start.
                    mHeader.EndDateTime = startDT.AddSeconds(mHeader.DeviceSetting.IntervalSecond * (mData.Count-1));
                }
            }
            catch (Exception ex)
            {
	            System.Diagnostics.Trace.WriteLine(ex);
	            throw new Exception("ファイル出力に失敗しました。");
            }
        }

        /// <summary>
        /// ファイルからヘッダー情報の読み取り
        /// </summary>
        private CLUDataHeader ReadFileHeader(StreamReader sr)
        {
            string line = null;

            string serialNo = "";

            // Defaults kept when row 6 does not set them. The frequency stays 50 Hz for every kind
            // except ZN_CTC11, the only kind whose frequency field is read.
            DeviceSettingInformation.TypeT type = DeviceSettingInformation.TypeT.Type1p2;
            DeviceSettingInformation.FreqT freq = DeviceSettingInformation.FreqT.Freq50;
            double voltage = 0;
            double pF = 0;
            double lowCut = 0;

            // 1行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                string[] data = line.Split(',');
                // The first two comma fields, after trimming, must match fixed marker text.
                if ((data[0].Trim() != "#OMRON") || (data[1].Trim() != "EQUO"))
                {
                    throw new FormatException("マジックナンバー不正");
                }
            }
            else
            {
                throw new FormatException("ヘッダ1行目");
            }

            // 2行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                string[] data = line.Split(',');

                // Substring(1) drops the first character of field 0, the '#' prefix that WriteFile
                // adds; an empty remainder is rejected.
                serialNo = data[0].Substring(1).Trim();
                if (serialNo.Length == 0)
                {
                    throw new FormatException("シリアルマンバー不正");
                }
                // Fields 1 and 2 must parse as integers equal to fixed ids. A non-numeric field
                // throws from int.Parse, which ReadFile also turns into its generic error.
                if (int.Parse(data[1].Trim()) != 0x3f)
                {
                    throw new FormatException("機種ID不正");
                }
                if (int.Parse(data[2].Trim()) != 0x00)
                {
                    throw new FormatException("センサID不正");
                }

                // Field 5 must be one of two mode words and field 7 must be 3; the other fields of
                // this row are not checked.
                string mode = data[5].Trim();
                if ((mode != "SLEEP") && (mode != "NORM"))
                {
                    throw new FormatException("動作モード不正");
                }
                if (int.Parse(data[7].Trim()) != 3)
                {
                    throw new FormatException("チャネル数不正");
                }
            }
            else
            {
                throw new FormatException("ヘッダ2行目");
            }

            // 3行目
            line = this.ReadLineWithoutBlank(sr);
            // Rows 3 to 5 only have to exist; their content is skipped.
            if (line != null)
            {
                // なにもチェックしない
            }
            else
            {
                throw new FormatException("ヘッダ3行目");
            }

            // 4行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                // なにもチェックしない
            }
            else
            {
                throw new FormatException("ヘッダ4行目");
            }

            // 5行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                // なにもチェックしない
            }
            else
            {
                throw new FormatException("ヘッダ5行目");
            }


            // 6行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                string[] data = line.Split(',');

                // Field 4 sets the measurement type. "---" is accepted as single-phase two-wire,
                // and it is the text WriteFile writes for ZN_DCC11.
                string wType = data[4].Trim();
                if ((wType == "1P2") || (wType == "---"))
                {
                    type = DeviceSettingInformation.TypeT.Type1p2;
                }
                else if (wType == "3P3")
                {
                    type = DeviceSettingInformation.TypeT.Type3p3;
                }
                else
                {
                    throw new FormatException("測定対象不正");
                }

                // Field 8, the number of channels in use, must be 1.
                if (int.Parse(data[8].Trim()) != 1)
                {
                    throw new FormatException("使用CH数不正");
                }
                
                voltage = double.Parse(data[10].Trim());

                // For ZN_DCC11 a "---" power factor becomes 1.0, which GetElectricPower does not
                // use for that kind. Any other text must parse as a number.
                if ((data[12] == "---") && (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11)))	//DC電流センサの場合は力率が「---」になる
                {
                    pF = 1.0;
                }
                else
                {
				    pF = double.Parse(data[12].Trim());
			    }
                
                string wFreq = data[14].Trim();
                // Frequency is validated and stored only for ZN_CTC11; other kinds keep the 50 Hz
                // default whatever the field holds.
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    if (wFreq == "50Hz")
                    {
                        freq = DeviceSettingInformation.FreqT.Freq50;
                    }
                    else if (wFreq == "60Hz")
                    {
                        freq = DeviceSettingInformation.FreqT.Freq60;
                    }
                    else
                    {
                        throw new FormatException("周波数不正");
                    }
                }

                // Field 18 is the low-cut value. Reading up to index 18 means this row needs at
                // least 19 comma fields, or an IndexOutOfRangeException is thrown.
                lowCut = double.Parse(data[18].Trim());
            }
            else
            {
                throw new FormatException("ヘッダ6行目");
            }

            // 7行目
            line = this.ReadLineWithoutBlank(sr);
            if (line != null)
            {
                string[] data = line.Split(',');

                // Row 7 must start with the exact field "#DATE"; the data rows follow it.
                if (data[0] != "#DATE")
                {
                    throw new FormatException("#DATE");
                }
            }
            else
            {
                throw new FormatException("ヘッダ7行目");
            }

            // The interval argument is a placeholder that ReadFile overwrites. The memory mode is
            // fixed to EndStop because the file carries none.
            DeviceSettingInformation deviceSetting = new DeviceSettingInformation(type, voltage, freq, pF, 0, lowCut, DeviceSettingInformation.MemoryT.EndStop);
            // The start time and the count of 1 are also placeholders that ReadFile fills in.
            return new CLUDataHeader(serialNo, DateTime.MinValue, 1, deviceSetting);
        }

        /// <summary>
        /// ファイルからデータ部の読み取り
        /// </summary>
        private List<float> ReadFileBody(StreamReader sr, out DateTime startTime, out double interval)
        {
            string line;
            List<float> dataList = new List<float>();

            startTime = DateTime.MinValue;
            interval = 0;

            // Reads until the end of the stream. Every non-blank row adds one sample, and only the
            // first two rows are used for timing.
            while (!sr.EndOfStream)
            {
                line = this.ReadLineWithoutBlank(sr);
                if (line == null)
                {
                    break;
                }

                string[] data = line.Split(',');

                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {               

                    // The first row's date (field 0) and time (field 1) give the start time;
                    // ZN_DCC11 rows keep their milliseconds.
                    if (dataList.Count == 0)
                    {
                        string wDateTime = string.Format("{0} {1}", data[0], data[1]);
                        startTime = DateTime.ParseExact(wDateTime, "yyyy/MM/dd HH:mm:ss.fff",
                            CultureInfo.InvariantCulture);
                    }
                    else if (dataList.Count == 1)
                    {
                        string wDateTime = string.Format("{0} {1}", data[0], data[1]);
                        DateTime wStartTime = DateTime.ParseExact(wDateTime, "yyyy/MM/dd HH:mm:ss.fff",
                            CultureInfo.InvariantCulture);

                        // The interval is the gap between the first two rows: 12:00:00.500
                        // followed by 12:00:01.000 gives 0.5 s.
                        interval = wStartTime.Subtract(startTime).TotalSeconds;
                        if(interval == 0)
                        {
                            interval = wStartTime.Subtract(startTime).TotalMilliseconds;
                        }
                    }
                }
                else
                {
                    if (dataList.Count == 0)
                    {
                        // For other kinds the fractional part of the time is cut off before
                        // parsing, so 12:00:01.750 reads as 12:00:01 and the interval comes out in
                        // whole seconds.
                        string wDateTime = string.Format("{0} {1}", data[0], data[1].Split('.')[0]);
                        startTime = DateTime.ParseExact(wDateTime, "yyyy/MM/dd HH:mm:ss",
                            CultureInfo.InvariantCulture);
                    }
                    else if (dataList.Count == 1)
                    {
                        string wDateTime = string.Format("{0} {1}", data[0], data[1].Split('.')[0]);
                        DateTime wStartTime = DateTime.ParseExact(wDateTime, "yyyy/MM/dd HH:mm:ss",
                            CultureInfo.InvariantCulture);

                        interval = wStartTime.Subtract(startTime).TotalSeconds;
                    }
                }

                // Field 3 holds the current; a non-numeric field throws and aborts the whole read.
                float current = float.Parse(data[3].Trim());
                dataList.Add(current);
            }

            return dataList;
        }

        /// <summary>
        /// 空行以外を読む.
        /// </summary>
        private string ReadLineWithoutBlank(StreamReader sr)
        {
            string line = null;

            // Returns the next line with surrounding whitespace removed, skipping blank ones. Null
            // means the stream ended with no further non-blank line.
            while (!sr.EndOfStream)
            {
                line = sr.ReadLine().Trim();
                if (line.Length != 0)
                {
                    break;
                }

                line = null;
            }

            return line;
        }


        /// <summary>
        /// ファイル出力.
        /// </summary>
        public void WriteFile(string inFileName)
        {
            // An empty serial makes the overload below write the header's own serial number.
            this.WriteFile("", inFileName);
        }

        /// <summary>
        /// ファイル出力.
        /// </summary>
        public void WriteFile(string inSerialNo, string inFileName)
        {
            List<string> fileLines = new List<string>();

            // デフォルトファイルを読み込む
            try
            {
                // The template is default.csv in the current working directory. Only lines
                // starting with '#' are kept, so fileLines[1] and fileLines[5] below are the
                // second and sixth '#' lines, matching header rows 2 and 6 that ReadFileHeader
                // checks.
                using (StreamReader sr = new StreamReader(".\\default.csv"))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();

                        if (line.Length > 0 && line[0] == '#')
                        {
                            fileLines.Add(line);
                        }
                    }
                    sr.Close();
                }
            }
            catch
            {
                // Any read error, not only a missing file, is reported as a missing template.
                throw new Exception("デフォルトファイルが存在しませんでした。");
            }

            // デフォルトファイルにデータをはめ込む
            try
            {
                // Only field 0 of row 2 is replaced; the template's ids, mode and channel count
                // are written unchanged.
                string[] lineData = fileLines[1].Split(",".ToCharArray());
                if(inSerialNo.Length>0)
                {
                    lineData[0] = "#" + inSerialNo;
                }
                else
                {
                    lineData[0] = "#" + mHeader.SerialNo;
                }
                

                // Rejoins the fields with commas, so the row keeps the same number of fields it
                // had when split.
                fileLines[1] = "";
                for(int ix=0;ix<lineData.Length;ix++)
                {
                    if(ix != 0)
                    {
                        fileLines[1] += ",";
                    }
                    fileLines[1] += lineData[ix];
                }

                lineData = fileLines[5].Split(",".ToCharArray());
                // The settings go into the field positions ReadFileHeader reads, so a written file
                // can be read back.
                lineData[4] = (mHeader.DeviceSetting.Type == DeviceSettingInformation.TypeT.Type1p2 ? "1P2" : "3P3");
                lineData[10] = mHeader.DeviceSetting.Voltage.ToString("0.00");
                lineData[12] = mHeader.DeviceSetting.PF.ToString("0.00");
                lineData[14] = (mHeader.DeviceSetting.Freq == DeviceSettingInformation.FreqT.Freq50 ? "50Hz" : "60Hz");
                // Field 16 is always written as 200; ReadFileHeader does not read it.
                lineData[16] = "200";
                lineData[18] = mHeader.DeviceSetting.LowCut.ToString("0.00");

                // For ZN_DCC11 the row is split again from the template, which discards the values
                // set above, and only the voltage comes from the settings. The "---" type and
                // power factor are values ReadFileHeader accepts for this kind.
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    lineData = fileLines[5].Split(",".ToCharArray());
                    lineData[4]  = "---";
                    lineData[6]  = "---";
                    lineData[10] = mHeader.DeviceSetting.Voltage.ToString("0.00");
                    lineData[12] = "---";
                    lineData[14] = "---";
                    lineData[16] = "---";
                    lineData[18] = "0.00";
                }

                fileLines[5] = "";
                for (int ix = 0; ix < lineData.Length; ix++)
                {
                    if (ix != 0)
                    {
                        fileLines[5] += ",";
                    }
                    fileLines[5] += lineData[ix];
                }


            }
            catch
            {
                // An index error here, such as a template with fewer than six '#' lines or a short
                // row 6, is reported as a template format error.
                throw new Exception("デフォルトファイルがフォーマットが異なります。");
            }

            // ファイル出力
            try
            {
                // Overwrites the target file: header lines first, then one row per sample.
                using (StreamWriter sw = new StreamWriter(inFileName, false))
                {
                    // ヘッダーの出力

                    for (int ix = 0; ix < fileLines.Count; ix++)
                    {
                        sw.WriteLine(fileLines[ix]);
                    }

                    // データ部
                    double[] powerData = GetElectricPower();
                    double[] totalPower = GetTotalElectricPower(powerData);

                    for (int ix = 0; ix < mData.Count; ix++)
                    {
                        if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                        {
                            StringBuilder sb = new StringBuilder();
                            TimeSpan timeSpan;

                            // Sub-second intervals are built in milliseconds: at 0.5 s, row 3 is
                            // 500 × 3 = 1500 ms after the start.
                            if (mHeader.DeviceSetting.IntervalSecond < 1.0)
                            {
                                timeSpan = new TimeSpan(0, 0, 0, 0, (int)Math.Round(mHeader.DeviceSetting.IntervalSecond * 1000) * ix);
                            }
                            else
                            {
                                // Otherwise the offset is whole seconds: at 2 s, row 3 is 6 s
                                // after the start.
                                timeSpan = new TimeSpan(0, 0, (int)mHeader.DeviceSetting.IntervalSecond * ix);
                            }

                            // Row layout is date, time with milliseconds, the fixed flag "L",
                            // current, power and total. Each number is rounded to four places and
                            // printed with three.
                            sb.Append((mHeader.StartDateTime + timeSpan).ToString("yyyy/MM/dd"));
                            sb.Append(",");
                            sb.Append((mHeader.StartDateTime + timeSpan).ToString("HH:mm:ss.fff"));
                            sb.Append(",");
                            sb.Append("L");
                            sb.Append(",");
                            sb.Append((Math.Round(mData[ix], 4)).ToString("0.000"));
                            sb.Append(",");
                            sb.Append((Math.Round(powerData[ix], 4)).ToString("0.000"));
                            sb.Append(",");
                            sb.Append((Math.Round(totalPower[ix], 4)).ToString("0.000"));

                            sw.WriteLine(sb);
                        }
                        else
                        {
                            // For other kinds the offset is the interval, truncated to whole
                            // seconds, times the row index.
                            TimeSpan timeSpan = new TimeSpan(0, 0, (int)mHeader.DeviceSetting.IntervalSecond * ix);
                            sw.WriteLine((mHeader.StartDateTime + timeSpan).ToString("yyyy/MM/dd") + "," + (mHeader.StartDateTime + timeSpan).ToString("HH:mm:ss.fff") + "," + "L" + ","
                                     + (Math.Round(mData[ix], 4)).ToString("0.000") + ","
                                     + (Math.Round(powerData[ix], 4)).ToString("0.000") + ","
                                     + (Math.Round(totalPower[ix], 4)).ToString("0.000"));
                        }
                    }

                    sw.Close();
                }
            }
            catch (Exception ex)
            {
				Console.WriteLine(ex.Message);
                // The original message goes only to the console; callers receive this generic
                // exception.
                throw new Exception("ファイル出力に失敗しました。");
            }
        }
    }
}
