/*
 * Holds a device's measurement settings and converts them to and from a 64-byte block. The block
 * has eight fields of eight ASCII characters: memory, interval, mode, type, voltage, frequency,
 * power factor and low cut. GetByte writes each field as uppercase hexadecimal, and Parse reads
 * them back, with voltage and low cut in tenths and power factor in hundredths. The Mode setter
 * loads preset circuits, IntervalSecond snaps seconds to IntervalT steps, and interval codes shift
 * by one for kinds that lack the 500 ms step. Mode, Parse, GetByte and the constructors read the
 * static CLUDeviceInfo.DeviceKind, so it must be set first.
 */
using System;
using System.Text;


namespace CLUCommand
{
    /// <summary>
    /// 機器使用時の設定情報
    /// </summary>
    public class DeviceSettingInformation
    {
        /// <summary>
        /// 測定タイプ
        /// </summary>
        public enum TypeT : int
        {
            /// <summary>
            /// 単相2線
            /// </summary>
            Type1p2 = 0,

            /// <summary>
            /// 3相 3線
            /// </summary>
            Type3p3
        };

        /// <summary>
        /// 周波数
        /// </summary>
        public enum FreqT : int
        {
            /// <summary>
            /// 50Hz
            /// </summary>
            Freq50 = 0,

            /// <summary>
            /// 60Hz
            /// </summary>
            Freq60,
        };

        /// <summary>
        /// 記録間隔
        /// </summary>
        public enum IntervalT : int
        {
            /// <summary>
            /// 500[ms]
            /// </summary>
            Interval500ms = 0,

            /// <summary>
            /// 1[s]
            /// </summary>
            Interval1s,

            /// <summary>
            /// 2[s]
            /// </summary>
            Interval2s,

            /// <summary>
            /// 5[s]
            /// </summary>
            Interval5s,

            /// <summary>
            /// 10[s]
            /// </summary>
            Interval10s,

            /// <summary>
            /// 20[s]
            /// </summary>
            Interval20s,

            /// <summary>
            /// 30[s]
            /// </summary>
            Interval30s,

            /// <summary>
            /// 60[s]
            /// </summary>
            Interval60s,
        };

        /// <summary>
        /// 記録モード
        /// </summary>
        public enum MemoryT : int
        {
            /// <summary>
            /// Endストップ
            /// </summary>
            EndStop = 0,

            /// <summary>
            /// Ring
            /// </summary>
            Ring
        };

        /// <summary>
        /// 記録動作モード (Mode プロパティの値)
        /// </summary>
        public enum DeviceSettingModeT : int
        {
            /// <summary>
            /// The values 1 to 5 match the numbers the Mode setter accepts; ZN_DCC11 accepts only 1
            /// to 3.
            /// </summary>
            Mode1 = 1,
            Mode2,
            Mode3,
            Mode4,
            Mode5
        };

        
        /// <summary>
        /// 記録動作モード1
        /// </summary>
        public int mMode;

        /// <summary>
        /// 測定タイプ
        /// </summary>
        private TypeT mType;

        /// <summary>
        /// 適用回路電圧
        /// </summary>
        private double mVoltage;

        /// <summary>
        /// 測定対象　使用Freg
        /// </summary>
        private FreqT mFreq;

        /// <summary>
        /// 力率[0-1]
        /// </summary>
        private double mPF;


        /// <summary>
        /// 記録間隔
        /// </summary>
        private IntervalT mInterval;

        /// <summary>
        /// 最小カットオフ値[W]
        /// </summary>
        private double mLowCut;

        /// <summary>
        /// 記録モード
        /// </summary>
        private MemoryT mMemory;

        /// <summary>
        /// Returns the interval in seconds as text, indexed by enum value: Interval5s gives "5". A
        /// value outside the eight members throws IndexOutOfRangeException.
        /// </summary>
        public static string IntervalTToStr(IntervalT enumInterval)
        {
            string[] intervalStr = {
                "0.5",
                "1",
                "2",
                "5",
                "10",
                "20",
                "30",
                "60"
            };
            return intervalStr[(int)enumInterval];
        }
        /// <summary>
        /// Converts an interval to the device's code. For UNIDENTIFIED and ZN_CTC11 the list starts
        /// at 1 s, so the code is the enum value minus one: Interval5s, value 3, gives 2.
        /// Interval500ms is clamped to 0, the same code as Interval1s. Other kinds use the enum
        /// value unchanged.
        /// </summary>
        public static int IntervalTToIndex(DeviceKindEnum deviceKind, IntervalT enumInterval)
        {
            
            int index = (int)enumInterval;

            if(deviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || deviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                index--;

                if (index < 0)
                {
                    index = 0;
                }
            }
            else if(deviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                // NOP
            }
            return index;
        }
        /// <summary>
        /// Inverse of IntervalTToIndex: for UNIDENTIFIED and ZN_CTC11, index 2 becomes 3, which is
        /// Interval5s, while other kinds cast the index directly. There is no range check, so an
        /// index past the list gives an undefined IntervalT.
        /// </summary>
        public static IntervalT IndexToIntervalT(DeviceKindEnum deviceKind, int intIntervalIndex)
        {
            if(deviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || deviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                intIntervalIndex++;
            }
            else if (deviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                // NOP
            }
            return (IntervalT)intIntervalIndex;
        }
        /// <summary>
        /// Text indexed by enum value, "50" or "60"; any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string FreqTStr(FreqT enumFreq)
        {
            string[] freqStr = {
                "50",
                "60"
            };
            return freqStr[(int)enumFreq];
        }
        /// <summary>
        /// Lower-case text "1p2" or "3p3", unlike the upper-case type text that WriteFile puts in
        /// the CSV.
        /// </summary>
        public static string TypeTStr(TypeT enumType)
        {
            string[] typeStr = { 
                "1p2",
                "3p3"
            };
            return typeStr[(int)enumType];
        }

        /// <summary>
        /// Mode プロパティ
        /// </summary>
        public int Mode
        {
            get
            {
                return mMode;
            }
            set
            {
                // A mode can overwrite type, voltage, frequency and power factor with a preset.
                // The value is stored only after the switch, so an invalid mode throws and leaves
                // every field unchanged.
                String errMsg = "設定できないモードです。";
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    switch (value)
                    {
                        // For ZN_DCC11, mode 3 keeps the current settings, while modes 1 and 2
                        // load 12 V and 24 V presets at power factor 1.0.
                        case 3:
                            break;
                        case 1:
                            mType = TypeT.Type1p2;
                            mVoltage = 12;
                            mFreq = FreqT.Freq50;
                            mPF = 1.0;
                            break;
                        case 2:
                            mType = TypeT.Type3p3;
                            mVoltage = 24;
                            mFreq = FreqT.Freq50;
                            mPF = 1.0;
                            break;
                        default:
                            throw new Exception(errMsg);
                    }
                }
                else
                {

                    // For other kinds, modes 1 to 4 combine single-phase 100 V or three-phase 220
                    // V with 50 or 60 Hz, all at power factor 0.8; mode 5 keeps the current
                    // settings.
                    switch (value)
                    {
                        case 1:
                            mType = TypeT.Type1p2;
                            mVoltage = 100;
                            mFreq = FreqT.Freq50;
                            mPF = 0.8;
                            break;
                        case 2:
                            mType = TypeT.Type3p3;
                            mVoltage = 220;
                            mFreq = FreqT.Freq50;
                            mPF = 0.8;
                            break;
                        case 3:
                            mType = TypeT.Type1p2;
                            mVoltage = 100;
                            mFreq = FreqT.Freq60;
                            mPF = 0.8;
                            break;
                        case 4:
                            mType = TypeT.Type3p3;
                            mVoltage = 220;
                            mFreq = FreqT.Freq60;
                            mPF = 0.8;
                            break;
                        case 5:
                            break;
                        default:
                            throw new Exception(errMsg);
                    }
                }
                // Stored for every accepted value, including the modes that keep the current
                // settings.
                mMode = value;
            }
        }

        /// <summary>
        /// Type プロパティ
        /// </summary>
        public TypeT Type
        {
            get
            {
                return mType;
            }
            set
            {
                mType = value;
            }
        }

        /// <summary>
        /// Voltage プロパティ
        /// </summary>
        public double Voltage
        {
            get
            {
                return mVoltage;
            }
            set
            {
                mVoltage = value;
            }
        }

        /// <summary>
        /// Freq プロパティ
        /// </summary>
        public FreqT Freq
        {
            get
            {
                return mFreq;
            }
            set
            {
                mFreq = value;
            }
        }

        /// <summary>
        /// pF プロパティ
        /// </summary>
        public double PF
        {
            get
            {
                return mPF;
            }
            set
            {
                mPF = value;
            }
        }

        /// <summary>
        /// Interval プロパティ
        /// </summary>
        public IntervalT Interval
        {
            get
            {
                return mInterval;
            }
            set
            {
                mInterval = value;
            }
        }

        /// <summary>
        /// Interval の値を[s]で取得/設定
        /// </summary>
        public double IntervalSecond
        {
            get
            {
                // An enum value outside the eight members reads as 1 s.
                switch (mInterval)
                {
                    case IntervalT.Interval500ms:
                        return 0.5;

                    case IntervalT.Interval1s:
                        return 1;

                    case IntervalT.Interval2s:
                        return 2;

                    case IntervalT.Interval5s:
                        return 5;

                    case IntervalT.Interval10s:
                        return 10;

                    case IntervalT.Interval20s:
                        return 20;

                    case IntervalT.Interval30s:
                        return 30;

                    case IntervalT.Interval60s:
                        return 60;

                    default:
                        return 1;
                }
            }
            set
            {
                // Each value snaps down to the largest step not above it: 1.5 gives Interval1s and
                // 45 gives Interval30s. Values below 0.5, including 0 and negatives, and values of
                // 60 or more all give Interval60s.
                if (0.5 <= value && value < 1)
                {
                    mInterval = IntervalT.Interval500ms;
                }
                else if (1 <= value && value < 2)
                {
                    mInterval = IntervalT.Interval1s;
                }
                else if (2 <= value && value < 5)
                {
                    mInterval = IntervalT.Interval2s;
                }
                else if (5 <= value && value < 10)
                {
                    mInterval = IntervalT.Interval5s;
                }
                else if (10 <= value && value < 20)
                {
                    mInterval = IntervalT.Interval10s;
                }
                else if (20 <= value && value < 30)
                {
                    mInterval = IntervalT.Interval20s;
                }
                else if (30 <= value && value < 60)
                {
                    mInterval = IntervalT.Interval30s;
                }
                else
                {
                    mInterval = IntervalT.Interval60s;
                }
            }
        }

        /// <summary>
        /// LowCut プロパティ
        /// </summary>
        public double LowCut
        {
            get
            {
                return mLowCut;
            }
            set
            {
                mLowCut = value;
            }
        }

        /// <summary>
        /// Memory プロパティ
        /// </summary>
        public MemoryT Memory
        {
            get
            {
                return mMemory;
            }
            set
            {
                mMemory = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceSettingInformation()
        {
        }

        /// <summary>
        /// 記録動作モード1、記録間隔、最小カット値、記録モードを指定する場合
        /// </summary>
        public DeviceSettingInformation(int inMode, IntervalT inInterval, double inLowCut, MemoryT inMemory)
        {
            // Going through the Mode setter applies its preset before interval, low cut and memory
            // are stored. It also rejects modes the current kind does not accept.
            Mode = inMode;
            mInterval = inInterval;
            mLowCut = inLowCut;
            mMemory = inMemory;
        }

        /// <summary>
        /// 全要素を指定する場合
        /// </summary>
        public DeviceSettingInformation(TypeT inType, double inVoltage, FreqT inFreq, double inPF, IntervalT inInterval, double inLowCut, MemoryT inMemory)
        {
            // Mode 3 for ZN_DCC11 and 5 for other kinds are the modes that apply no preset, so the
            // type, voltage, frequency and power factor passed here stay as given.
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                mMode = 3;
            }
            else
            {
                mMode = 5;
            }
            mType = inType;
            mVoltage = inVoltage;
            mFreq = inFreq;
            mPF = inPF;
            mInterval = inInterval;
            mLowCut = inLowCut;
            mMemory = inMemory;
        }

        /// <summary>
        /// 全要素を指定する場合
        /// </summary>
        public DeviceSettingInformation(TypeT inType, double inVoltage, FreqT inFreq, double inPF, int inInterval, double inLowCut, MemoryT inMemory)
        {
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                mMode = 3;
            }
            else
            {
                // The setter's mode 5 applies no preset, so this has the same effect as assigning
                // the field.
                Mode = 5;
            }
            mType = inType;
            mVoltage = inVoltage;
            mFreq = inFreq;
            mPF = inPF;
            // The setter snaps seconds down to a step: 10 gives Interval10s, and 0 gives
            // Interval60s.
            this.IntervalSecond = inInterval;
            mLowCut = inLowCut;
            mMemory = inMemory;
        }

        /// <summary>
        /// 通信データから展開
        /// </summary>
        public DeviceSettingInformation(byte[] inCommunicationData)
        {
            // Throws when the block is too short or a field is malformed.
            this.Parse(inCommunicationData);
        }

        /// <summary>
        /// 情報をコピーしてコンストラクト
        /// </summary>
        public DeviceSettingInformation(DeviceSettingInformation inData)
        {
            // Copies every field; all are value types, so the copy shares nothing with the source.
            mMode = inData.mMode;
            mType = inData.mType;
            mVoltage = inData.mVoltage;
            mFreq = inData.mFreq;
            mPF = inData.mPF;
            mInterval = inData.mInterval;
            mLowCut = inData.mLowCut;
            mMemory = inData.mMemory;
        }

        /// <summary>
        /// 通信データから設定値を取得する
        /// </summary>
        /// <exception cref="System.Exception">inCommunicationData が不正の場合に発生</exception>
        public void Parse(byte[] inCommunicationData)
        {
            // Field 0, bytes 0 to 7, is read as a decimal integer; for the codes 0 and 1 this
            // matches the hex GetByte writes. A check that throws later leaves the fields set
            // before it already updated.
            int memory = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 0 * 8, 8));
            switch (memory)
            {
                case 0:
                    mMemory = MemoryT.EndStop;
                    break;

                case 1:
                    mMemory = MemoryT.Ring;
                    break;

                default:
                    throw new Exception("収録モードが不正です。");
            }

            // Field 1 holds the interval code. As in IntervalTToIndex, ZN_DCC11 codes start at 500
            // ms and other kinds start at 1 s, so code 2 means 2 s for ZN_DCC11 but 5 s otherwise.
            int interval = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 1 * 8, 8));
            String errMsg = "記録間隔が不正です。";
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {

                switch (interval)
                {
                    case 0:
                        mInterval = IntervalT.Interval500ms;
                        break;

                    case 1:
                        mInterval = IntervalT.Interval1s;
                        break;

                    case 2:
                        mInterval = IntervalT.Interval2s;
                        break;

                    case 3:
                        mInterval = IntervalT.Interval5s;
                        break;

                    case 4:
                        mInterval = IntervalT.Interval10s;
                        break;

                    case 5:
                        mInterval = IntervalT.Interval20s;
                        break;

                    case 6:
                        mInterval = IntervalT.Interval30s;
                        break;

                    case 7:
                        mInterval = IntervalT.Interval60s;
                        break;

                    default:
                        throw new Exception(errMsg);
                }
            }
            else
            {
                switch (interval)
                {
                    case 0:
                        mInterval = IntervalT.Interval1s;
                        break;

                    case 1:
                        mInterval = IntervalT.Interval2s;
                        break;

                    case 2:
                        mInterval = IntervalT.Interval5s;
                        break;

                    case 3:
                        mInterval = IntervalT.Interval10s;
                        break;

                    case 4:
                        mInterval = IntervalT.Interval20s;
                        break;

                    case 5:
                        mInterval = IntervalT.Interval30s;
                        break;

                    case 6:
                        mInterval = IntervalT.Interval60s;
                        break;

                    default:
                        throw new Exception(errMsg);
                }

            }

            // Field 2 becomes the mode without validation and without applying the Mode setter's
            // presets.
            mMode = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 2 * 8, 8));

            int type = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 3 * 8, 8));
            switch (type)
            {
                case 0:
                    mType = TypeT.Type1p2;
                    break;

                case 1:
                    mType = TypeT.Type3p3;
                    break;

                default:
                    throw new Exception("適用回路が不正です。");
            }

            // Voltage is hexadecimal in tenths: "000003E8" is 1000, giving 100.0.
            mVoltage = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 4 * 8, 8), 16) / 10.0;

            int freq = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 5 * 8, 8));
            switch (freq)
            {
                case 0:
                    mFreq = FreqT.Freq50;
                    break;

                case 1:
                    mFreq = FreqT.Freq60;
                    break;

                default:
                    throw new Exception("周波数が不正です。");
            }

            // Power factor is hexadecimal in hundredths: "0000004B" is 75, giving 0.75.
            mPF = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 6 * 8, 8), 16) / 100.0;

            // Low cut is hexadecimal in tenths: "00000064" is 100, giving 10.0.
            mLowCut = System.Convert.ToInt32(Encoding.ASCII.GetString(inCommunicationData, 7 * 8, 8), 16) / 10.0;
        }

        /// <summary>
        /// デバイスに設定する値を取得する。機種切替モードは対象外。
        /// </summary>
        public byte[] GetByte()
        {
            // Eight fields of eight bytes, each holding the ASCII of a zero-padded uppercase hex
            // number, in the order Parse reads them.
            byte[] data = new byte[64];
            string trans;
            // Memory mode: EndStop writes "00000000" and Ring writes "00000001".
            trans = ((int)mMemory).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 0] = (byte)trans[ix];
            }
            // The device's interval code is the item's index in the kind's interval list.
            trans = IntervalTToIndex(CLUDeviceInfo.DeviceKind, Interval).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 8] = (byte)trans[ix];
            }
            // Reads the Mode property, so whatever mMode holds is sent, including a value Parse
            // stored without validation.
            trans = Mode.ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 16] = (byte)trans[ix];
            }
            // Type as its enum value: Type1p2 writes "00000000" and Type3p3 writes "00000001".
            trans = ((int)mType).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 24] = (byte)trans[ix];
            }
            // Voltage in tenths, truncated: 220 gives 2200, written as "00000898".
            trans = ((int)(mVoltage * 10.0)).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 32] = (byte)trans[ix];
            }
            // Frequency as its enum value: Freq50 writes "00000000" and Freq60 writes "00000001".
            trans = ((int)mFreq).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 40] = (byte)trans[ix];
            }
            // Rounded, as PF 0.57 gives 56.999...: PF 0.8 becomes 80, written as "00000050".
            trans = ((int)Math.Round(mPF * 100.0)).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 48] = (byte)trans[ix];
            }
            // Low cut in tenths, truncated: 12.34 gives 123, written as "0000007B".
            trans = ((int)(mLowCut * 10.0)).ToString("X8");
            for (int ix = 0; ix < 8; ix++)
            {
                data[ix + 56] = (byte)trans[ix];
            }

            return data;
        }
    }
}
