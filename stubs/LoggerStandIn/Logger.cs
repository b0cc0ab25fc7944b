// Stand-in for the clamp logger (the device). socat wires its standard input and output to a pty,
// the port the program opens:
//   socat PTY,link=/tmp/clu-port,raw,echo=0 EXEC:"mono LoggerStandIn.exe records.txt /tmp/clu-port"
// It answers the CompoWay/F commands the program sends (end code 00, response code 0000) and sends
// a record over XMODEM checksum when asked. Clock offset, settings, zero-adjust value and records
// live in memory, loaded from the records file (format: README, "The logger stand-in"). On start it
// writes its adapter file (product "Clamp Logger") into CLU_USB_DIR and removes it on exit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LoggerStandIn
{
    /// <summary>
    /// Circuit settings, in the logger's own units (interval code, voltage, PF...).
    /// </summary>
    internal class Settings
    {
        public int Memory, Interval, Mode = 1, Type, Freq;
        public double Voltage = 100, PF = 0.8, LowCut = 0.1;

        public Settings Copy()
        {
            return (Settings)MemberwiseClone();
        }

        public void Set(string key, string value)
        {
            switch (key)
            {
                case "memory": Memory = int.Parse(value); break;
                case "interval": Interval = int.Parse(value); break;
                case "mode": Mode = int.Parse(value); break;
                case "type": Type = int.Parse(value); break;
                case "voltage": Voltage = double.Parse(value, CultureInfo.InvariantCulture); break;
                case "freq": Freq = int.Parse(value); break;
                case "pf": PF = double.Parse(value, CultureInfo.InvariantCulture); break;
                case "lowcut": LowCut = double.Parse(value, CultureInfo.InvariantCulture); break;
                default: throw new FormatException("unknown setting " + key);
            }
        }
    }

    internal class Record
    {
        public bool Empty;
        public DateTime Start;
        public Settings Settings = new Settings();
        public List<float> Samples = new List<float>();
    }

    internal class Logger
    {
        private const byte STX = 0x02, ETX = 0x03, SOH = 0x01, EOT = 0x04, ACK = 0x06, NAK = 0x15, EOF = 0x1A;

        private readonly Stream mIn = Console.OpenStandardInput();
        private readonly Stream mOut = Console.OpenStandardOutput();

        private string mKind = "ZN-CTC11";
        private string mSerial = "0000000";
        private string mVersion = "V1.00";
        private int mBattery = 965;
        private TimeSpan mClockOffset = TimeSpan.Zero;
        private Settings mSettings = new Settings();
        private Settings mPendingSettings;
        private float mZeroAdjust;
        private float? mPendingZeroAdjust;
        private List<Record> mRecords = new List<Record>();
        private int mSelected = 1;
        private bool mSilent;
        /// <summary>
        /// The node number this logger answers to; null answers every node.
        /// </summary>
        private string mNode;
        /// <summary>
        /// Command (MRC+SRC) to fault: "bcc", "nobcc", "end=XX" or "response=XXXX".
        /// </summary>
        private readonly Dictionary<string, string> mFaults = new Dictionary<string, string>();
        /// <summary>
        /// XMODEM blocks whose first sending has a wrong checksum.
        /// </summary>
        private readonly HashSet<int> mBadBlocks = new HashSet<int>();
        /// <summary>
        /// XMODEM blocks sent once more after their first ACK, as when the ACK is lost.
        /// </summary>
        private readonly HashSet<int> mDupBlocks = new HashSet<int>();
        /// <summary>
        /// XMODEM blocks that always arrive in two pieces.
        /// </summary>
        private readonly HashSet<int> mSplitBlocks = new HashSet<int>();

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: LoggerStandIn.exe <records file> <port path>");
                return 2;
            }
            Logger logger = new Logger();
            logger.Load(args[0]);
            string dir = Environment.GetEnvironmentVariable("CLU_USB_DIR");
            if (String.IsNullOrEmpty(dir))
            {
                dir = "/tmp/clu-usb";
            }
            Directory.CreateDirectory(dir);
            string adapterFile = Path.Combine(dir, Path.GetFileName(args[1]));
            File.WriteAllLines(adapterFile, new string[] { args[1], "10C4", "EA60", "Clamp Logger" });
            try
            {
                logger.Run();
            }
            finally
            {
                File.Delete(adapterFile);
            }
            return 0;
        }

        /// <summary>
        /// One setting a line; '#' starts a comment.
        /// </summary>
        private void Load(string file)
        {
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (words[0])
                {
                    case "kind": mKind = words[1]; break;
                    case "serial": mSerial = words[1]; break;
                    case "version": mVersion = words[1]; break;
                    case "battery": mBattery = int.Parse(words[1]); break;
                    case "clock": mClockOffset = DateTime.Parse(words[1], CultureInfo.InvariantCulture) - DateTime.Now; break;
                    case "zeroadjust": mZeroAdjust = float.Parse(words[1], CultureInfo.InvariantCulture); break;
                    case "silent": mSilent = true; break;
                    case "node": mNode = words[1]; break;
                    case "fault": mFaults[words[1]] = words[2]; break;
                    case "badblock": mBadBlocks.Add(int.Parse(words[1])); break;
                    case "dupblock": mDupBlocks.Add(int.Parse(words[1])); break;
                    case "splitblock": mSplitBlocks.Add(int.Parse(words[1])); break;
                    case "settings":
                        for (int i = 1; i < words.Length; i++)
                        {
                            string[] pair = words[i].Split('=');
                            mSettings.Set(pair[0], pair[1]);
                        }
                        break;
                    case "record":
                        Record record = new Record();
                        if (words.Length > 1 && words[1] == "empty")
                        {
                            record.Empty = true;
                        }
                        for (int i = 1; i < words.Length && !record.Empty; i++)
                        {
                            string[] pair = words[i].Split('=');
                            if (pair[0] == "start")
                            {
                                record.Start = DateTime.Parse(pair[1], CultureInfo.InvariantCulture);
                            }
                            else if (pair[0] == "samples")
                            {
                                foreach (string sample in pair[1].Split(','))
                                {
                                    record.Samples.Add(float.Parse(sample, CultureInfo.InvariantCulture));
                                }
                            }
                            else
                            {
                                record.Settings.Set(pair[0], pair[1]);
                            }
                        }
                        mRecords.Add(record);
                        break;
                    default:
                        throw new FormatException("unknown line: " + line);
                }
            }
        }

        private int ReadByte()
        {
            int b = mIn.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }
            return b;
        }

        /// <summary>
        /// Reads frames (STX ... ETX BCC) until the port closes.
        /// </summary>
        private void Run()
        {
            try
            {
                while (true)
                {
                    while (ReadByte() != STX)
                    {
                    }
                    List<byte> frame = new List<byte>();
                    frame.Add(STX);
                    int b;
                    do
                    {
                        b = ReadByte();
                        frame.Add((byte)b);
                    } while (b != ETX);
                    byte bcc = (byte)ReadByte();
                    // In silent mode every frame is read and dropped without an answer, whereas a
                    // CompoWay/F device answers the frames addressed to it.
                    if (!mSilent)
                    {
                        Answer(frame.ToArray(), bcc);
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }

        private static byte Bcc(byte[] data, int start, int end)
        {
            byte bcc = 0;
            for (int i = start; i < end; i++)
            {
                bcc ^= data[i];
            }
            return bcc;
        }

        /// <summary>
        /// frame: STX node(2) sub-address(2) SID(1) MRC SRC data ETX
        /// </summary>
        private void Answer(byte[] frame, byte bcc)
        {
            string node = Encoding.ASCII.GetString(frame, 1, 2);
            string subAddress = Encoding.ASCII.GetString(frame, 3, 2);
            if (mNode != null && node != mNode)
            {
                return;
            }
            if (Bcc(frame, 1, frame.Length) != bcc)
            {
                Reply(node, subAddress, "13", "", "", "");
                return;
            }
            string code = Encoding.ASCII.GetString(frame, 6, 4);
            string text = Encoding.ASCII.GetString(frame, 10, frame.Length - 11);
            string data = "";
            Action after = null;
            switch (code)
            {
                case "3006":   // mode change
                    break;
                case "4101":   // string area: serial number
                    data = mSerial.PadRight(7).Substring(0, 7);
                    break;
                case "0501":   // kind and version
                    data = mKind.PadRight(8).Substring(0, 8) + mVersion;
                    break;
                case "0701":   // clock read
                    data = (DateTime.Now + mClockOffset).ToString("yyMMddHHmmss", CultureInfo.InvariantCulture);
                    break;
                case "0702":   // clock write
                    mClockOffset = DateTime.ParseExact("20" + text.Substring(0, 12), "yyyyMMddHHmmss", CultureInfo.InvariantCulture) - DateTime.Now;
                    break;
                case "3005":   // operation instruction
                    after = Instruction(text.Substring(0, 2), text.Substring(2, 2));
                    break;
                case "0101":   // variable area read
                    data = ReadVariable(text.Substring(0, 2));
                    break;
                case "0102":   // variable area write: 41 selects the record
                    if (text.Substring(0, 2) == "41")
                    {
                        mSelected = Convert.ToInt32(text.Substring(12, 2), 16);
                    }
                    break;
                case "0201":   // parameter area read
                    data = text.Substring(0, 12) + ReadParameter(text.Substring(4, 4));
                    break;
                case "0202":   // parameter area write
                    WriteParameter(text.Substring(4, 4), text.Substring(12));
                    data = text.Substring(0, 12);
                    break;
                default:
                    Reply(node, subAddress, "00", code, "0401", "");
                    return;
            }
            Reply(node, subAddress, "00", code, "0000", data);
            if (after != null)
            {
                after();
            }
        }

        private Action Instruction(string instruction, string relation)
        {
            switch (instruction)
            {
                case "01":   // send record NN over XMODEM after the reply
                    int number = Convert.ToInt32(relation, 16);
                    return () => SendRecord(mRecords[number - 1]);
                case "80":   // apply the written parameters
                    if (mPendingSettings != null)
                    {
                        mSettings = mPendingSettings;
                        mPendingSettings = null;
                    }
                    if (mPendingZeroAdjust.HasValue)
                    {
                        mZeroAdjust = mPendingZeroAdjust.Value;
                        mPendingZeroAdjust = null;
                    }
                    break;
                case "82":   // clear all records
                    mRecords.Clear();
                    break;
            }
            return null;
        }

        private string ReadVariable(string kind)
        {
            switch (kind)
            {
                case "B8":   // battery reading
                    return mBattery.ToString("X4");
                case "40":   // record count
                    return mRecords.Count.ToString("X4");
                case "C0":   // header of the selected record
                    Record record = mRecords[mSelected - 1];
                    if (record.Empty)
                    {
                        return new string('F', 72);
                    }
                    Settings s = record.Settings;
                    return record.Start.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture) + "0000"
                        + s.Interval.ToString("X8") + record.Samples.Count.ToString("X8") + s.Type.ToString("X8")
                        + ((int)Math.Round(s.Voltage * 10)).ToString("X8") + s.Freq.ToString("X8")
                        + ((int)Math.Round(s.PF * 100)).ToString("X8") + ((int)Math.Round(s.LowCut * 10)).ToString("X8");
            }
            return "";
        }

        private string ReadParameter(string address)
        {
            if (address == "000C")   // zero-adjust float, big-endian hex
            {
                byte[] bytes = BitConverter.GetBytes(mZeroAdjust);
                Array.Reverse(bytes);
                return BitConverter.ToString(bytes).Replace("-", "");
            }
            Settings s = mSettings;
            return s.Memory.ToString("D8") + s.Interval.ToString("D8") + s.Mode.ToString("D8") + s.Type.ToString("D8")
                + ((int)Math.Round(s.Voltage * 10)).ToString("X8") + s.Freq.ToString("D8")
                + ((int)Math.Round(s.PF * 100)).ToString("X8") + ((int)Math.Round(s.LowCut * 10)).ToString("X8");
        }

        private void WriteParameter(string address, string values)
        {
            Func<int, int> field = i => Convert.ToInt32(values.Substring(i * 8, 8), 16);
            if (address == "000C")
            {
                byte[] bytes = BitConverter.GetBytes(field(0));
                mPendingZeroAdjust = BitConverter.ToSingle(bytes, 0);
            }
            else if (address == "0000")
            {
                Settings s = new Settings();
                s.Memory = field(0);
                s.Interval = field(1);
                s.Mode = field(2);
                s.Type = field(3);
                s.Voltage = field(4) / 10.0;
                s.Freq = field(5);
                s.PF = field(6) / 100.0;
                s.LowCut = field(7) / 10.0;
                mPendingSettings = s;
            }
        }

        private void Reply(string node, string subAddress, string endCode, string code, string response, string data)
        {
            string fault;
            if (mFaults.TryGetValue(code, out fault))
            {
                if (fault.StartsWith("end="))
                {
                    endCode = fault.Substring(4);
                }
                else if (fault.StartsWith("response="))
                {
                    response = fault.Substring(9);
                }
            }
            byte[] body = Encoding.ASCII.GetBytes(node + subAddress + endCode + code + response + data);
            byte[] reply = new byte[body.Length + 3];
            reply[0] = STX;
            body.CopyTo(reply, 1);
            reply[reply.Length - 2] = ETX;
            reply[reply.Length - 1] = Bcc(reply, 1, reply.Length - 1);
            // With the "bcc" fault the BCC is inverted, and with "nobcc" it is left off, whereas a
            // CompoWay/F device always ends its reply with a correct BCC.
            if (fault == "bcc")
            {
                reply[reply.Length - 1] ^= 0xFF;
            }
            mOut.Write(reply, 0, fault == "nobcc" ? reply.Length - 1 : reply.Length);
            mOut.Flush();
        }

        /// <summary>
        /// XMODEM checksum, this side sending: waits for the receiver's NAK, then sends each block
        /// (SOH n 255-n 128 bytes sum) until it is ACKed, then EOT. Samples are 4-byte
        /// little-endian floats; the last block is padded with 0x1A.
        /// </summary>
        private void SendRecord(Record record)
        {
            List<byte> data = new List<byte>();
            foreach (float sample in record.Samples)
            {
                data.AddRange(BitConverter.GetBytes(sample));
            }
            while (data.Count == 0 || data.Count % 128 != 0)
            {
                data.Add(EOF);
            }
            while (ReadByte() != NAK)
            {
            }
            int blocks = data.Count / 128;
            for (int n = 1; n <= blocks;)
            {
                byte[] block = new byte[132];
                block[0] = SOH;
                block[1] = (byte)n;
                block[2] = (byte)(255 - (byte)n);
                data.CopyTo((n - 1) * 128, block, 3, 128);
                byte sum = 0;
                for (int i = 3; i < 131; i++)
                {
                    sum += block[i];
                }
                // A standard XMODEM sender always sends the correct sum. Here a block in
                // mBadBlocks gets sum + 1 (wrapping at 255 to 0) once, because Remove succeeds
                // only the first time. The receiver's NAK then brings a resend with the right sum.
                block[131] = mBadBlocks.Remove(n) ? (byte)(sum + 1) : sum;
                // A block in mSplitBlocks is written as 66 bytes, then a 50 ms pause, then the
                // other 66. For other blocks split is 0, so the first write is empty and the whole
                // 132 bytes go in one piece.
                int split = mSplitBlocks.Contains(n) ? block.Length / 2 : 0;
                mOut.Write(block, 0, split);
                mOut.Flush();
                if (split > 0)
                {
                    System.Threading.Thread.Sleep(50);
                }
                mOut.Write(block, split, block.Length - split);
                mOut.Flush();
                int answer;
                while ((answer = ReadByte()) != ACK && answer != NAK)
                {
                }
                // A standard sender moves on after each ACK. Here the first ACK of a block in
                // mDupBlocks is ignored, so the block goes again with the same number, and the
                // receiver must ACK it and drop the copy.
                if (answer == ACK && !mDupBlocks.Remove(n))
                {
                    n++;
                }
            }
            mOut.WriteByte(EOT);
            mOut.Flush();
            while (ReadByte() != ACK)
            {
            }
        }
    }
}
