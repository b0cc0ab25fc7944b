//========================================================================
// 名称		： CLUCommandIF
// 概要		： COMPOWAYF通信
//========================================================================
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using CompowayF;
using CompowayF.CompowayCommand;
using Comm;
using XModem;
using System.Threading;

namespace CLUCommand
{
    /// <summary>
    /// CLUの通信IF
    /// シングルトンを採用しているため常に1インスタンス起動
    /// </summary>
    public class CLUCommandIF : IDisposable
    {
        // バッテリー残量取得
        private const double BATTERY_MAX = 105.0;           // フル充電

        #region シングルトン
        private static SerialSettings[] mSerialSettings = new SerialSettings[3];
        /// <summary>
        /// 通信ノード番号を取得・設定
        /// </summary>
        private static string mNode;
        /// <summary>
        /// 通信サブアドレスを取得・設定
        /// </summary>
        private static string mSubAddress;
        /// <summary>
        /// デバイスのシリアルIDを取得・設定
        /// </summary>
        private static string mSID;

        /// <summary>
        /// インスタンス
        /// </summary>
        private static CLUCommandIF mCompoway;
 
        /// <summary>
        /// シリアル通信
        /// </summary>
        private Comm.SerialIF mSerial;
  
        /// ヘッダーデータリスト
        private static List<CLUDataHeader> mHeaderDataList;

        /// <summary>
        /// リトライ回数
        /// </summary>
        private static int mReciveRetryCount;

        /// <summary>
        /// Xmodem受信バッファサイズ
        /// </summary>
        private static int mXmodemBufferSize;

        /// <summary>
        /// Write-only; the value is passed as the node argument of every command built in this
        /// class, so it must be set before any command method runs.
        /// </summary>
        public static string Node
        {
            set { mNode = value; }    
        }

        /// <summary>
        /// Write-only; it is used as the sub-address of every command, except the second
        /// mode-change attempt and the fallback that go out with 00.
        /// </summary>
        public static string SubAddress
        {
            set { mSubAddress = value; }
        }

        /// <summary>
        /// Write-only; it is passed as the SID argument of every command built in this class.
        /// </summary>
        public static string SID
        {
            set { mSID = value; }
        }

        /// <summary>
        /// Slot 0 of the shared array. It is the only slot whose values reach the port, and the
        /// constructor copies it when the singleton is created.
        /// </summary>
        public static SerialSettings SerialSettingsCompoway
        {
            get
            {
                return mSerialSettings[0];
            }

            set
            {
                mSerialSettings[0] = value;
            }
        }

        /// <summary>
        /// Slot 1 of the shared array; within this class it is only stored and returned.
        /// </summary>
        public static SerialSettings SerialSettingsXModemCRC
        {
            get
            {
                return mSerialSettings[1];
            }

            set
            {
                mSerialSettings[1] = value;
            }
        }

        /// <summary>
        /// Slot 2 of the shared array; within this class it is only stored and returned, and
        /// GetCLUData's XModem transfer still runs on the port configured from slot 0.
        /// </summary>
        public static SerialSettings SerialSettingsXModemSum
        {
            get
            {
                return mSerialSettings[2];
            }

            set
            {
                mSerialSettings[2] = value;
            }
        }

        /// <summary>
        /// Handed to every CompowayCommandController created here, so a new value takes effect from
        /// the next command.
        /// </summary>
        public static int ReciveRetryCount
        {
            get { return mReciveRetryCount; }
            set { mReciveRetryCount = value; }
        }

        /// <summary>
        /// Xmodem受信バッファサイズ
        /// </summary>
        public static int XmodemBufferSize
        {
            // Read only by GetCLUData when it builds the XModem receiver, so a new value applies
            // to the next data download.
            set { mXmodemBufferSize = value; }
            get { return mXmodemBufferSize; }
        }

        /// <summary>
        /// Creates the single instance on first read. The constructor copies SerialSettingsCompoway
        /// at that moment, so later changes to that slot do not reach the port.
        /// </summary>
        public static CLUCommandIF Instance
        {
            get
            {
                if (mCompoway == null) mCompoway = new CLUCommandIF();
                return mCompoway;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// データヘッダー取得エラー有無
        /// </summary>
        public Boolean DataHeaderReadFailed;

        /// <summary>
        /// データヘッダー取得エラーメッセージ
        /// </summary>
        public String DataHeaderReadFailedMessage = "このメッセージが表示された場合は動作不良です";


        /// <summary>
        /// 通信状態取得
        /// </summary>
        /// <remarks></remarks>
        public static Boolean IsConnected
        {
            // Goes through Instance, so the first read creates the singleton and its port object
            // if none exists yet.
            get { return (CLUCommandIF.Instance.mSerial.isOpen); }
        }
        #endregion

        /// <summary>
        /// コマンド実行に使うロッククラス
        /// </summary>
        /// <remarks></remarks>
        private object mCommandLocker = new object();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks></remarks>
        public CLUCommandIF()
        {
            // Only the Compoway settings are applied here. The port name is set later by Connect,
            // and SerialSettingsCompoway must already be assigned because its fields are read
            // here.
            mSerial = new Comm.SerialIF();
            mSerial.BaudRate = SerialSettingsCompoway.BaudRate;
            mSerial.DataBits = SerialSettingsCompoway.DataBits;
            mSerial.Parity = SerialSettingsCompoway.Parity;
            mSerial.StopBits = SerialSettingsCompoway.StopBits;
            mSerial.Timeout = SerialSettingsCompoway.Timeout;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        /// <remarks></remarks>
        public virtual void Dispose()
        {
            // Closes the port before disposing it; an exception from either call propagates to the
            // caller.
            try
            {
                // シリアル通信終了
                mSerial.Close();
                mSerial.Dispose();
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 通信を開始する
        /// </summary>
        /// <remarks></remarks>
        public void Connect(string inComName)
        {
            // 接続済み
            if (this.mSerial.isOpen)
            {
                // An already open port is kept as it is, even when inComName names a different
                // port.
                return;
            }

            // 一旦切断
            DisConnect();

            // Exceptions from setting the name or opening are swallowed here. The isOpen check
            // below turns any failure into one generic exception.
            try
            {
                this.mSerial.PortName = inComName;
                this.mSerial.Open();
            }
            catch { }

            // 例外
            if (!this.mSerial.isOpen)
            {
                throw new Exception("ポートオープンに失敗しました。");
            }
        }

        /// <summary>
        /// 通信状態を終了する
        /// </summary>
        /// <remarks></remarks>
        public void DisConnect()
        {
            // Close is called even when the port is not open, because Connect calls this before
            // every open. Any failure is replaced by a generic exception.
            try
            {
                this.mSerial.Close();
            }
            catch
            {
                // 例外
                throw new Exception("ポートクローズに失敗しました。");
            }
        }

        /// <summary>
        /// ポート名を返す
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public string GetPortName()
        {
            // Returns null only when no port object exists; otherwise it returns the last name set
            // by Connect, whether or not the port is open.
            if (mSerial == null)
            {
                return null;
            }
            else
            {
                return mSerial.PortName;
            }
        }

        /// <summary>
        /// システムの通信タイムアウト値を引数inTimeoutに変更する
        /// </summary>
        /// <remarks></remarks>
        public void SetTimeout(Int32 inTimeout)
        {
            // Changes the timeout of the one shared port that every command in this class sends
            // through.
            mSerial.Timeout = inTimeout;
        }

        /// <summary>
        /// 動作モード変更コマンド:通信制御状態のコマンド送受信を行う
        /// </summary>
        /// <remarks></remarks>
        public void ChangeToCommunicationAndControlMode()
        {
            // A closed port makes this a silent no-op rather than an error.
            if (!this.mSerial.isOpen)
            {
                return;
            }

            // Every command method takes this lock, so one request and its response finish on the
            // shared port before another request starts.
            lock (mCommandLocker)
            {
                OperationModeChangeAccessCommand cmd;
                OperationModeChangeAccessResponse res;

                bool status = false;

                // アクセスコードとサブアドレス
                string[] accessCode = { "F0", "FF" };
                // The two attempts pair up by index: access code F0 goes with the configured
                // sub-address, and FF goes with sub-address 00.
                string[] subAddress = { mSubAddress, "00" };

                // The loop moves to the second attempt only when SendPacket throws. A false return
                // breaks out at once and leads to the exception below; an exception on both
                // attempts ends there too.
                for (int i = 0; i < accessCode.Length; i++)
                {
                    try
                    {
                        // アクセスコードを入れ替えながらコマンドを送る
                        cmd = new OperationModeChangeAccessCommand(mNode, subAddress[i], mSID, accessCode[i], "COMMIN");
                        res = new OperationModeChangeAccessResponse();

                        CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                        status = cmdctrl.SendPacket(cmd, res);
                        break;
                    }
                    catch (Exception err)
                    {
                        status = false;
                        // The failure is only written to the console, so the next access code can
                        // still be tried.
                        Console.WriteLine(err.Message);
                    }
                }

                if (status == false)
                {
                    throw new Exception("動作モード変更コマンド(通信制御状態)送受信に失敗しました。");
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 動作モード変更コマンド:待機状態のコマンド送受信を行う
        /// </summary>
        /// <remarks></remarks>
        public void ChangeToWaitMode()
        {
            if (!this.mSerial.isOpen)
            {
                return;
            }

            lock (mCommandLocker)
            {
                // コマンド生成
                OperationModeChangeAccessCommand cmd = new OperationModeChangeAccessCommand(mNode, mSubAddress, mSID, "00", "NORMAL");

                // レスポンス生成
                OperationModeChangeAccessResponse res = new OperationModeChangeAccessResponse();

                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                // Unlike the mode change above, there is a single attempt, with the configured
                // sub-address and access code 00.
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("動作モード変更コマンド(待機状態)送受信に失敗しました。");
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 機体情報取得コマンド1:シリアル番号を取得する
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public String GetSerialNoCommand()
        {
            // Returns an empty string when the port is closed, without sending anything.
            if (!this.mSerial.isOpen)
            {
                return "";
            }

            lock (mCommandLocker)
            {
                // コマンド生成
                StringAreaAccessCommand cmd = new StringAreaAccessCommand(mNode, mSubAddress, mSID, "0000", 7);
                // レスポンス生成
                StringAreaAccessResponse res = new StringAreaAccessResponse();
                // The response is given the same start address and element count as the request,
                // 0000 and 7.
                res.Address = "0000";
                res.ElementCount = 7;

                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                if (status == false)
                {
                    throw new Exception("シリアル番号取得コマンド送受信に失敗しました。");
                }
                else
                {
				    // コマンドで取得したシリアル番号を返却
                    return res.SerialNumber;
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 機体情報取得コマンド2:日時を取得
        /// </summary>
        /// <remarks></remarks>
        public DateTime GetDateTimeCommand()
        {

            // Uses the constructor without a value to read the date and time; SetDateTimeCommand
            // uses the overload that carries the new value.
            lock (mCommandLocker)
            {
                // コマンド生成
                DateTimeAccessCommand cmd = new DateTimeAccessCommand(mNode, mSubAddress, mSID);
                // レスポンス生成
                DateTimeAccessResponse res = new DateTimeAccessResponse();
                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                if (status == false)
                {
                    throw new Exception("日時取得コマンド送受信に失敗しました。");
                }
                else
                {
                    return res.Date;
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 日時設定コマンド
        /// <para>引数valueで指定した日時を機器に設定する</para>
        /// </summary>
        /// <param name="value"></param>
        /// <remarks></remarks>
        public void SetDateTimeCommand(DateTime value)
        {
            // A closed port is an error here and is reported with the same message as a failed
            // exchange.
            if (!this.mSerial.isOpen)
            {
                throw new Exception("日時設定コマンド送受信に失敗しました。");
            }

            lock (mCommandLocker)
            {
                // コマンド生成
                DateTimeAccessCommand cmd = new DateTimeAccessCommand(mNode, mSubAddress, mSID, value);

                // レスポンス生成
                DateTimeAccessResponse res = new DateTimeAccessResponse();

                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("日時設定コマンド送受信に失敗しました。");
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// Reads the battery level in two exchanges under one lock: an operation instruction first,
        /// then a one-element read from the variable area. Returns an empty string when the port is
        /// closed.
        /// </summary>
        public String GetBatteryCommand()
        {
            if (!this.mSerial.isOpen)
            {
                return "";
            }

            lock (mCommandLocker)
            {
                // コマンド生成
                OperationInstructionAccessCommand cmd = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "F4", "00", "0000");
                // レスポンス生成
                OperationInstructionAccessResponse res = new OperationInstructionAccessResponse();

                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("動作指令コマンド送受信に失敗しました。");
                }
                else
                {
                    // メモリ番地 B8 要素数 01
                    VariableAreaAccessCommand cmd1 = new VariableAreaAccessCommand(mNode, mSubAddress, mSID, "B8", "000100", 1);
                    VariableAreaAccessResponse res1 = new VariableAreaAccessResponse();
                    // コマンド送信
                    CompowayCommandController cmdctrl1 = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                    // The read is sent only after the instruction exchange succeeded; either
                    // failure throws with its own message.
                    bool status1 = cmdctrl1.SendPacket(cmd1, res1);

                    if (status1 == false)
                    {
                        throw new Exception("電池残量取得コマンド送受信に失敗しました。");
                    }
                    else
                    {
                        // 取ってきたデータを計算してみせる
                        double MAX = 965.0, MIN = 798.0;
                        // The element data is ASCII hex text parsed in base 16; a reply that is
                        // not hex makes Convert throw out of this method.
                        double VAL = Convert.ToInt32(Encoding.ASCII.GetString(res1.ElementData), 16);
                        // A linear map where MIN gives 0 and MAX gives 100, written as an offset
                        // from MAX. Example: raw hex 0381 is 897, so 100/167 × (897 − 965) + 100 ≈
                        // 59.28, shown as "59 %".
                        double DATA = ((100.0 / (MAX - MIN)) * (VAL - MAX)) + 100.0;

                        // Readings outside 798..965 are clamped, so anything above 965 reports 100
                        // % and anything below 798 reports 0 %.
                        if (DATA > 100.0)
                        {
                            DATA = 100.0;
                        }

                        if (DATA < 0.0)
                        {
                            DATA = 0.0;
                        }

                        // The "0" format rounds to a whole number, and the percent sign is
                        // appended as text.
                        return DATA.ToString("0") + " %";
                    }
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 機器設定情報取得コマンドのコマンド送受信を行う
        /// </summary>
        /// <remarks></remarks>
        public DeviceSettingInformation GetDeviceSettingInformationCommand()
        {
            // Throws on a closed port instead of returning a default value.
            if (!this.mSerial.isOpen)
            {
                throw new Exception("機器設定情報取得コマンド送受信に失敗しました。");
            }

            lock (mCommandLocker)
            {
                // コマンド生成
                ParamaterAccessCommand cmd = new ParamaterAccessCommand(mNode, mSubAddress, mSID, "C000", "0000", 8);
                // レスポンス生成
                ParamaterAccessResponse res = new ParamaterAccessResponse();
                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                // Reads 8 elements from offset 0000 of area C000;
                // SetDeviceSettingInformationCommand writes back the same 8 elements.
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("機器設定情報取得コマンド送受信に失敗しました。");
                }
                else
                {
                    // The raw element bytes are decoded by the DeviceSettingInformation
                    // constructor.
                    return new DeviceSettingInformation(res.ElementData);
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// パラメータ設定コマンドのコマンド送受信を行う
        /// </summary>
        /// <remarks></remarks>
        public void SetDeviceSettingInformationCommand(DeviceSettingInformation value)
        {
            // The write is followed by the 80/01 operation instruction that comes after every
            // parameter write in this class. The instruction is sent only if the write succeeded.
            lock (mCommandLocker)
            {
                // コマンド生成
                ParamaterAccessCommand cmd = new ParamaterAccessCommand(mNode, mSubAddress, mSID, "C000", "0000", 8, value.GetByte());
                // レスポンス生成
                ParamaterAccessResponse res = new ParamaterAccessResponse();
                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("パラメータ設定コマンド送受信に失敗しました。");
                }

                // Sent through the same controller as the write. A failure here throws even though
                // the parameters have already been written.
                OperationInstructionAccessCommand cmdInstruction = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "80", "01", "0000");
                OperationInstructionAccessResponse resInstruction = new OperationInstructionAccessResponse();
                status = cmdctrl.SendPacket(cmdInstruction, resInstruction);

                // 失敗
                if (status == false)
                {
                    throw new Exception("動作指示コマンド送受信に失敗しました。");
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 機器設定情報をリセット
        /// </summary>
        /// <remarks></remarks>
        public void ResetDeviceSettingInformationCommand()
        {
            // Writes zero to the single element at offset 000C of area C000, the same element
            // GetZeroAdjSettings reads.
            lock (mCommandLocker)
            {
                // 初期値0を設定
                Int32 value = 0;
                Byte[] valueByteArray = new Byte[8];
                // 0 in X8 form is "00000000", so the eight bytes are the ASCII code of '0', one
                // 8-character hex element.
                string str = value.ToString("X8");
                for (int i = 0; i < 8; i++)
                {
                    valueByteArray[i] = (Byte)str[i];
                }

                // コマンド生成
                ParamaterAccessCommand cmd = new ParamaterAccessCommand(mNode, mSubAddress, mSID, "C000", "000C", 1, valueByteArray);
                // レスポンス生成
                ParamaterAccessResponse res = new ParamaterAccessResponse();
                // コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                // Same write-then-instruct pattern as SetDeviceSettingInformationCommand, with one
                // element instead of 8.
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("パラメータ設定コマンド送受信に失敗しました。");
                }

                OperationInstructionAccessCommand cmdInstruction = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "80", "01", "0000");
                OperationInstructionAccessResponse resInstruction = new OperationInstructionAccessResponse();
                status = cmdctrl.SendPacket(cmdInstruction, resInstruction);

                // 失敗
                if (status == false)
                {
                    throw new Exception("動作指示コマンド送受信に失敗しました。");
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// データ出力機能取得用コマンド1～2送受信
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<CLUDataHeader> GetCLUDataHeader()
        {
            // Returns null on a closed port. Otherwise it reads the stored block count, then for
            // each block writes the block number and reads its header, and keeps the result for
            // GetCLUData.
            if (!this.mSerial.isOpen)
            {
                return null;
            }

            // The largest valid recording-interval index is 6, or 7 on ZN_DCC11, so
            // CLUDeviceInfo.DeviceKind must already be set.
            int maxIndex = 6;
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                maxIndex = 7;
            }

            lock (mCommandLocker)
            {
                // Gets exactly one entry per recorded block, whether the header is valid or not.
                List<CLUDataHeader> res = new List<CLUDataHeader>();

                // ヘッダー取得エラーとなったブロック番号
                List<Int32> invalidHeaderBlocks = new List<Int32>();

                // コマンド生成
                VariableAreaAccessCommand cmdTotal = new VariableAreaAccessCommand(mNode, mSubAddress, mSID, "40", "0000", 1);
                // レスポンス生成
                VariableAreaAccessResponse resTotal = new VariableAreaAccessResponse();
                // ①コマンド送信
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmdTotal, resTotal);

                // 失敗
                if (status == false)
                {
                    throw new Exception("記録済みブロック数の取得に失敗しました。");
                }

                Int16 blockLength = 0;
                try
                {
                    // The count is ASCII hex. Convert.ToInt16 in base 16 reads 8000..FFFF as
                    // negative numbers, which the check below rejects. Non-hex text, or more than
                    // four digits, throws and is rethrown with the same message.
                    blockLength = Convert.ToInt16(Encoding.ASCII.GetString(resTotal.ElementData), 16);

                }
                catch
                {
                    throw new Exception("記録済みブロック数の取得に失敗しました。");
                }

                if (blockLength < 0)
                {
                    throw new Exception("記録済みブロック数の取得に失敗しました。");
                }

                // ②ブロックごとにヘッダーを取得
                for (int i = 0; i < blockLength; i++)
                {
                    // No.書込みコマンド送信
                    Byte[] writer = new Byte[2];

                    // 1インクリメント
                    writer[0] = (Byte)((i + 1).ToString("X2")[0]);
                    // Device block numbers are 1-based and sent as two ASCII hex digits; for
                    // example, loop index i = 10 is sent as "0B".
                    writer[1] = (Byte)((i + 1).ToString("X2")[1]);

                    // 変数エリアアクセスコマンドを送信。Noを書き込む
                    cmdTotal = new VariableAreaAccessCommand(mNode, mSubAddress, mSID, "41", "0000", writer);
                    resTotal = new VariableAreaAccessResponse();
                    // The same controller is reused for every exchange in this method.
                    status = cmdctrl.SendPacket(cmdTotal, resTotal);
                    // 失敗
                    if (status == false)
                    {
                        throw new Exception("閲覧指定ブロック番号の書き込みに失敗しました。");
                    }

                    // 10ms待ち
                    Thread.Sleep(10);
                    // ヘッダデータコマンドの送信
                    cmdTotal = new VariableAreaAccessCommand(mNode, mSubAddress, mSID, "C0", "0000", 9);
                    resTotal = new VariableAreaAccessResponse();

                    // Reads 9 elements of header. The parsing below expects ASCII text with the
                    // date in bytes 0..11 and seven 8-character hex fields in bytes 16..71.
                    status = cmdctrl.SendPacket(cmdTotal, resTotal);
                    // 失敗
                    if (status == false)
                    {
                        throw new Exception("指定ブロック情報の読み込みに失敗しました。");
                    }

                    // 指定したNoのヘッダーデータ取得を解析
                    Byte[] headerData = resTotal.ElementData;


                    // ヘッダーデータの記録日時を読む
                    // ヘッダー不正フラグ
                    bool isInvalidHeader = false;
                    DateTime dataDate;
                    // Bytes 0..11 are two-digit year, month, day, hour, minute and second,
                    // assembled as 20yy/MM/dd HH:mm:ss. Text that does not parse only marks the
                    // header invalid.
                    if (DateTime.TryParse("20" + ((char)headerData[0]).ToString() + ((char)headerData[1]).ToString() + "/" + ((char)headerData[2]).ToString() + ((char)headerData[3]).ToString() + "/" + ((char)headerData[4]).ToString() + ((char)headerData[5]).ToString() + " " + ((char)headerData[6]).ToString() + ((char)headerData[7]).ToString() + ":" + ((char)headerData[8]).ToString() + ((char)headerData[9]).ToString() + ":" + ((char)headerData[10]).ToString() + ((char)headerData[11]).ToString(), out dataDate) == false)
                    {
                        // データ記録時刻は"年月日時分秒"の形式に限る
                        isInvalidHeader = true;
                    }

                    // 記録間隔
                    int intervalIndex = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 16, 8), 16);
                    // 範囲外は不正
                    if (intervalIndex > maxIndex || intervalIndex < 0)
                    {
                        // Each field is 8 hex characters read in base 16, so FFFFFFFF comes out as
                        // -1 and is caught by the lower-bound checks. Non-hex text throws out of
                        // the method instead of marking the header invalid.
                        isInvalidHeader = true;
                    }

                    // データ数
                    int dataCount = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 24, 8), 16);
                    // 範囲外は不正
                    if (dataCount > 1720320 || dataCount < 0)
                    {
                        // Each check only sets the flag, so all fields are still parsed and a
                        // single bad field is enough to mark the block invalid.
                        isInvalidHeader = true;
                    }

                    // 測定タイプ
                    int type = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 32, 8), 16);
                    // 0～1
                    if (type > 1 || type < 0)
                    {
                        isInvalidHeader = true;
                    }

                    // 適用回路電圧
                    int voltage = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 40, 8), 16);
                    // 適用回路電圧は10～65000
                    if (voltage > 65000 || voltage < 10)
                    {
                        isInvalidHeader = true;
                    }

                    // 周波数
                    int freq = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 48, 8), 16);
                    // 0～1
                    if (freq > 1 || freq < 0)
                    {
                        isInvalidHeader = true;
                    }

                    // 力率
                    int pf = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 56, 8), 16);
                    // 力率は1～100
                    if (pf > 100 || pf < 1)
                    {
                        isInvalidHeader = true;
                    }

                    // 最小カットオフ値
                    int lowCut = Convert.ToInt32(Encoding.ASCII.GetString(headerData, 64, 8), 16);
                    // 最小カットオフ値は1～199
                    if (lowCut > 199 || lowCut < 1)
                    {
                        isInvalidHeader = true;
                    }

                    // ヘッダー取得できている時はデータ構造クラスにデータを格納する
                    if (isInvalidHeader == false)
                    {
                        // Stored values are scaled: voltage 10..65000 becomes 1.0..6500.0, the PF
                        // 1..100 becomes 0.01..1.00, and the low cut 1..199 becomes 0.1..19.9.
                        // The memory mode is always EndStop here.
                        CLUDataHeader header = new CLUDataHeader(dataDate, dataCount, new DeviceSettingInformation((DeviceSettingInformation.TypeT)type, voltage / 10.0d, (DeviceSettingInformation.FreqT)freq, pf / 100.0d, DeviceSettingInformation.IndexToIntervalT(CLUDeviceInfo.DeviceKind, intervalIndex), lowCut / 10.0d, DeviceSettingInformation.MemoryT.EndStop));

                        // Valid blocks keep their position, so list index i matches device block
                        // number i + 1.
                        res.Add(header);
                    }
                    // データヘッダー取得エラー編集
                    else
                    {
                        // An invalid block still gets an entry, with a far-future date, data count
                        // 1 and fixed default settings. This keeps list indices aligned with block
                        // numbers for GetCLUData.
                        dataDate = DateTime.Parse("9999/12/31 0:00:00");

                        CLUDataHeader header = new CLUDataHeader(dataDate, 1, new DeviceSettingInformation(DeviceSettingInformation.TypeT.Type1p2, 10.0, DeviceSettingInformation.FreqT.Freq50, 1.0, DeviceSettingInformation.IntervalT.Interval500ms, 0.1, DeviceSettingInformation.MemoryT.EndStop));

                        res.Add(header);
                        // Stored 0-based; the message below shows it 1-based.
                        invalidHeaderBlocks.Add(i);

                    }
                }
                // Both fields are reset on every call, so they describe only the latest read.
                DataHeaderReadFailed = false;
                DataHeaderReadFailedMessage = "このメッセージが表示された場合は動作不良です";
				// データヘッダー取得エラー有りのとき
                if (invalidHeaderBlocks.Count > 0)
                {
                    // Rebuilt from empty so it lists only this call's invalid blocks.
                    DataHeaderReadFailedMessage = "";

                    for (int b = 0; b < invalidHeaderBlocks.Count; b++)
                    {
                        // Example: invalid indices 1 and 3 produce "2 , 4" followed by the suffix
                        // text, with the separator only between numbers.
                        DataHeaderReadFailedMessage += (invalidHeaderBlocks[b] + 1).ToString("d");
                        if (b < invalidHeaderBlocks.Count - 1)
                        {
                            DataHeaderReadFailedMessage += " , ";
                        }
                    }
                    DataHeaderReadFailedMessage += "番目のデータが読み出せませんでした";
                    DataHeaderReadFailed = true;
                }

                // データヘッダーリスト格納
                mHeaderDataList = new List<CLUDataHeader>(res);

                // The stored copy is a separate list, so changes the caller makes to the returned
                // list do not alter the headers GetCLUData looks up.
                return res;
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// selectデータクリア
        /// <para>選択中のデータクリアを行います。</para>
        /// </summary>
        public void ClearCLUData()
        {
            // Throws on a closed port. It first sends the clear instruction. On ZN_DCC11 it also
            // writes four zero elements from offset 0008 and sends the 80/01 instruction; other
            // models stop after the first step.
            if (!this.mSerial.isOpen)
            {
                throw new Exception("データクリアに失敗しました。");
            }

            lock (mCommandLocker)
            {
                // 選択中のデータブロックのクリア命令
                OperationInstructionAccessCommand cmd = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "82", "10", "0400");
                // レスポンス生成
                OperationInstructionAccessResponse res = new OperationInstructionAccessResponse();
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("データクリアに失敗しました。");
                }

                // データクリア
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    // Four consecutive 8-character fields, each the ASCII text of 0 in X8 form,
                    // giving 32 bytes for the element count of 4.
                    Byte[] valueByteArray = new Byte[32];
                    int value = 0;
                    string str;
                    str = value.ToString("X8");
                    for (int i = 0; i < 8; i++)
                    {
                        valueByteArray[i] = (Byte)str[i];
                    }
                    str = value.ToString("X8");
                    for (int i = 0; i < 8; i++)
                    {
                        valueByteArray[i + 8] = (Byte)str[i];
                    }
                    str = value.ToString("X8");
                    for (int i = 0; i < 8; i++)
                    {
                        valueByteArray[i + 16] = (Byte)str[i];
                    }
                    str = value.ToString("X8");
                    for (int i = 0; i < 8; i++)
                    {
                        valueByteArray[i + 24] = (Byte)str[i];
                    }

                    // コマンド生成
                    ParamaterAccessCommand cmd1 = new ParamaterAccessCommand(mNode, mSubAddress, mSID, "C000", "0008", 4, valueByteArray);
                    // レスポンス生成
                    OperationInstructionAccessResponse res1 = new OperationInstructionAccessResponse();
                    // コマンド送信

                    status = cmdctrl.SendPacket(cmd1, res1);

                    // 失敗
                    if (status == false)
                    {
                        throw new Exception("パラメータ設定コマンド送受信に失敗しました。");
                    }

                    // Sent only after the parameter write succeeded, through the same controller
                    // as the clear instruction.
                    OperationInstructionAccessCommand cmdInstruction = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "80", "01", "0000");
                    OperationInstructionAccessResponse resInstruction = new OperationInstructionAccessResponse();
                    status = cmdctrl.SendPacket(cmdInstruction, resInstruction);

                    // 失敗
                    if (status == false)
                    {
                        throw new Exception("動作指示コマンド送受信に失敗しました。");
                    }
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// 変数項目集合アクセスコマンド
        /// <para>Ver.Fをサポート</para>
        /// </summary>
        /// <remarks></remarks>
        public String GetVersionPropertyAccessCommand()
        {
            // CreatePacket is called on the command before SendPacket, and the response is given
            // the node number before the exchange.
            lock (mCommandLocker)
            {
                VersionPropertyAccessCommand cmd = new VersionPropertyAccessCommand(mNode, mSubAddress, mSID);
                VersionPropertyAccessResponse res = new VersionPropertyAccessResponse();
                res.Node = mNode;
                cmd.CreatePacket();
                // v.F送信結果
                CompowayCommandController cmdctrl = new CompowayCommandController(mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("データ取得に失敗しました。");
                }
                else
                {
                    // Returns the Format value taken from the reply.
                    return res.Format;
                }
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="inDataIndex"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public CLUData GetCLUData(Int32 inDataIndex)
        {
            // GetCLUDataHeader must have run first, because the header for inDataIndex comes from
            // its stored list. inDataIndex is 0-based and is sent as the 1-based block number in
            // two hex digits. Returns null on a closed port.
            if (!this.mSerial.isOpen)
            {
                return null;
            }

            lock (mCommandLocker)
            {
                // 指定したNoに対応するデータ取得
                OperationInstructionAccessCommand cmd = new OperationInstructionAccessCommand(mNode, mSubAddress, mSID, "01", (inDataIndex + 1).ToString("X2"), "0000");
                // レスポンス生成
                OperationInstructionAccessResponse res = new OperationInstructionAccessResponse();
                CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
                bool status = cmdctrl.SendPacket(cmd, res);

                // 失敗
                if (status == false)
                {
                    throw new Exception("データ取得に失敗しました。");
                }
                // Pauses 30 ms after the instruction before the XModem transfer starts, and 100 ms
                // after it ends, while still holding the lock.
                Thread.Sleep(30);

                // Xmodemインスタンス生成
                XModem.XModem xmodem;
                // Uses the checksum XModem variant on the same port, with the buffer size from
                // XmodemBufferSize. The port keeps the settings applied by the constructor.
                xmodem = new XModem.XModemSum(this.mSerial, mXmodemBufferSize);
                // 受信
                byte[] res1 = xmodem.recive();
                Thread.Sleep(100);
                // バッファを解析、データに格納
                return new CLUData(mHeaderDataList[inDataIndex], res1);
            }//lock (mCommandLocker)
        }

        /// <summary>
        /// ゼロ調整値設定を取得
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public float GetZeroAdjSettings()
        {
            // パラメータアクセスコマンド送信
            CompowayF.CompowayCommand.ParamaterAccessCommand paramaterAccessCommand;
            CompowayF.CompowayCommand.ParamaterAccessResponse paramaterAccessResponse;
            // コマンド生成
            paramaterAccessCommand = new CompowayF.CompowayCommand.ParamaterAccessCommand(mNode, mSubAddress, mSID, "C000", "000C", 1);
            // レスポンス生成
            paramaterAccessResponse = new CompowayF.CompowayCommand.ParamaterAccessResponse();
            // コマンド送信
            CompowayCommandController cmdctrl = new CompowayCommandController(this.mSerial, mReciveRetryCount);
            bool status;
            // The command objects are built outside the lock and only the exchange itself is
            // serialized. The reply is then parsed from this call's own response object.
            lock (mCommandLocker)
            {
                status = cmdctrl.SendPacket(paramaterAccessCommand, paramaterAccessResponse);
            }//lock (mCommandLocker)

            // 失敗
            if (status == false)
            {
                throw new Exception("機器設定情報取得コマンド送受信に失敗しました。");
            }

            // 格納
            string setting = Encoding.ASCII.GetString(paramaterAccessResponse.ElementData, 0, 8);
            // 区切り文字のサイズを抽出
            int length = setting.Length / 2;
            // Byte配列に区切り制限
            Byte[] byteArray = new Byte[length];
            // 配列解析用
            int v = 0;
            // Each pair of hex characters becomes one byte, so the 8 characters give 4 bytes.
            for (int i = 0; i < length; i++)
            {
                byteArray[i] = Convert.ToByte(setting.Substring(v, 2), 16);
                v = v + 2;
            }
            // ビッグエンヂアン
            Array.Reverse(byteArray);

            // The device sends the most significant byte first, and the reversal gives the order
            // BitConverter expects on a little-endian host. Example: 3F800000 becomes 00 00 80 3F
            // after reversal, which reads as 1.0f.
            return BitConverter.ToSingle(byteArray, 0);
        }
    }
}
