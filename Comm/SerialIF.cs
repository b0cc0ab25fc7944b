/*
 * Wraps one SafeSerialPort and exposes its settings as pass-through properties, plus methods to
 * open, close, send and receive. Open must come before any send or receive. Every failure in those
 * methods is rethrown as a plain Exception carrying only a Japanese message, so callers cannot
 * tell a timeout from a lost port. Receiving comes in four forms: a single byte, a frame bounded
 * by start and end bytes, a fixed byte count, and one text line. Dispose only calls Close.
 */
using System;
using System.Text;
using System.IO.Ports;

namespace Comm
{
    /// <summary>
    /// 通信データの送受信を行う通信クラス
    /// </summary>
    public class SerialIF : IDisposable
    {
        SafeSerialPort mSerial;

        /// <summary>
        /// SerialPort rejects a PortName change while the port is open, so set it before Open.
        /// </summary>
        public string PortName
        {
            get { return mSerial.PortName; }
            set { mSerial.PortName = value; }
        }

        public int BaudRate
        {
            get { return mSerial.BaudRate; }
            set { mSerial.BaudRate = value; }
        }

        public int DataBits
        {
            get { return mSerial.DataBits; }
            set { mSerial.DataBits = value; }
        }

        public Parity Parity
        {
            get { return mSerial.Parity; }
            set { mSerial.Parity = value; }
        }

        public StopBits StopBits
        {
            get { return mSerial.StopBits; }
            set { mSerial.StopBits = value; }
        }

        public int Timeout
        {
            get { return mSerial.ReadTimeout; }
            // One value drives both directions; the getter reports ReadTimeout, which stays equal
            // to WriteTimeout unless mSerial is changed elsewhere.
            set { mSerial.ReadTimeout = value; mSerial.WriteTimeout = value; }
        }

        public bool isOpen
        {
            get { return mSerial.IsOpen; }
        }
        /// <summary>
        /// SerialIFクラスの初期化を行う。
        /// </summary>
        public SerialIF()
        {
            // Defaults are COM1 at 9600 baud with 8 data bits, no parity and one stop bit;
            // timeouts of 10000 ms give each read or write up to 10 seconds.
            mSerial = new SafeSerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
            mSerial.ReadTimeout = 10000;
            mSerial.WriteTimeout = 10000;
        }
        /// <summary>
        /// SerialIFクラスの初期化を行う。用途に合わせて、パリティービット、ストップビット、
        /// </summary>
        /// <param name="inPortName">ポート名</param>
        /// <param name="inBaudRate">ボーレート</param>
        /// <param name="inDataBits">データビット数</param>
        /// <param name="inParity">パリティービット</param>
        /// <param name="inStopBits">ストップビット</param>
        /// <param name="inTimeout">タイムアウト時間(ms)</param>
        public SerialIF(string inPortName, int inBaudRate, int inDataBits, Parity inParity, StopBits inStopBits, int inTimeout)
        {
            mSerial = new SafeSerialPort(inPortName, inBaudRate, inParity, inDataBits, inStopBits);
            mSerial.ReadTimeout  = inTimeout;
            mSerial.WriteTimeout = inTimeout;
        }

        public virtual void Dispose()
        {
            // SerialPort.Close disposes the port, which runs SafeSerialPort.Dispose and closes the
            // captured stream.
            Close();
        }
        /// <summary>
        /// 通信ポートをオープンを行う。失敗した場合は例外を送出する。
        /// </summary>
        public void Open()
        {
            try
            {
                mSerial.Open();
            }
            catch
            {
                // The original exception is not attached as an inner exception.
                throw new Exception("シリアルポートのオープンに失敗しました。");
            }
        }
        /// <summary>
        /// 通信ポートのクローズを行う。
        /// </summary>
        public void Close()
        {
            try
            {
                mSerial.Close();
            }
            catch
            {
                throw new Exception("シリアルポートのクローズに失敗しました。");
            }
        }
        /// <summary>
        /// ポート名の一覧を取得を行う。
        /// </summary>
        /// <returns>ポート名の配列を返す</returns>
        /// <remarks>PCで使えられるシリアルポート名の一覧を取得するのが目的。実際に
        /// Open()を行うことをしないので、相手がつながていなくてもポート名一覧を
        /// 取得する（相手側とつながっていない状態でもポートを開くことができるため）
        /// </remarks>
        public string[] GetSerialPortNames()
        {
            return SerialPort.GetPortNames();
        }
        /// <summary>
        /// バイト配列でデータを送信する。
        /// </summary>
        /// <param name="inData">送信バイト配列</param>
        public void Send(byte[] inData)
        {
            try
            {
                // Pending received bytes are thrown away first, so a following receive sees only
                // data that arrives after this send; the single-byte Send below does not do this.
                mSerial.DiscardInBuffer();
                mSerial.Write(inData, 0, inData.Length);
            }
            catch
            {
                throw new Exception("シリアルポートの送信に失敗しました。");
            }
        }
        /// <summary>
        /// バイト単位でデータを送信する。
        /// </summary>
        /// <param name="inData">送信バイト情報</param>
        public void Send(byte inData)
        {
            try
            {
                mSerial.Write(new byte[] { inData }, 0, 1);
            }
            catch
            {
                throw new Exception("シリアルポートの送信に失敗しました。");
            }
        }
        /// <summary>
        /// 1バイトのデータを受信します。
        /// </summary>
        /// <returns></returns>
        public byte ReciveByte()
        {
            try
            {
                // ReadByte blocks until a byte arrives or ReadTimeout passes; a timeout also
                // surfaces as the generic exception.
                return (byte)mSerial.ReadByte();
            }
            catch
            {
                throw new Exception("シリアルポートの受信に失敗しました。");
            }
        }
        /// <summary>
        /// 文字列の受信を行う。
        /// </summary>
        /// <param name="inStartByte">文字の開始文字</param>
        /// <param name="inEndByte">文字の終了文字</param>
        /// <returns></returns>
        public byte[] Recive(byte inStartByte, byte inEndByte)
        {
            byte[] recvByte = new byte[1024];
            byte[] retData;
            try
            {
                int recCount;
                byte recvVal;

                do
                {
                    // Bytes before the start byte are discarded; each one overwrites slot 0, so
                    // when the loop ends slot 0 holds the start byte.
                    recvVal = (byte)mSerial.ReadByte();
                    recvByte[0] = recvVal;
                }while((recvVal != inStartByte));
                
                recCount = 1;

                // Reads until the last stored byte is the end byte, so the result keeps both
                // delimiters. Example: with start 0x02, end 0x03 and input 0x41 0x02 0x31 0x32
                // 0x03, the 0x41 is dropped, recCount reaches 4, and {0x02,0x31,0x32,0x03} is
                // returned. If the start and end bytes are equal, the loop never runs and one byte
                // is returned.
                while (recvByte[recCount-1] != inEndByte)
                {
                    recvByte[recCount] = (byte)mSerial.ReadByte();
                    recCount++;
                }
                retData = new byte[recCount];
                // Copies only the recCount bytes actually received out of the 1024-byte work
                // buffer.
                for(int loop = 0; loop < recCount; loop++)
                {
                    retData[loop] = recvByte[loop];
                }
               
            }
            catch
            {
                throw new Exception("シリアルポートの受信に失敗しました。");
            }
            return retData;
        }

        /// <summary>
        /// BCC1文字を受信する.
        /// </summary>
        /// <returns>受信した内容</returns>
        public byte ReciveBcc()
        {
            try
            {
                // Reads exactly one byte, such as the one following a frame; its value is not
                // checked against the data.
                return (byte)mSerial.ReadByte();
            }
            catch
            {
                throw new Exception("シリアルポートの受信に失敗しました。");
            }
        }

        /// <summary>
        /// データの受信を行う
        /// </summary>
        /// <param name="inLength">受信するサイズ</param>
        /// <returns>受信したバイト情報</returns>
        public byte[] Recive(int inLength)
        {
            // A length of 0 returns an empty array without reading; a negative length fails here,
            // outside the try, so that error is not wrapped.
            byte[] recvByte = new byte[inLength];
            try
            {
                // Read returns what has arrived so far, so it is called until inLength bytes are in.
                int count = 0;
                while (count < inLength)
                {
                    // Each Read waits up to ReadTimeout for at least one byte. Example: with
                    // inLength 10, if the first Read returns 4, count becomes 4 and the next call
                    // asks for 6 bytes at offset 4.
                    count += mSerial.Read(recvByte, count, inLength - count);
                }
            }
            catch
            {
                throw new Exception("シリアルポートの受信に失敗しました。");
            }
            return recvByte;
        }
        /// <summary>
        /// 1行分のデータの受信を行う
        /// </summary>
        /// <returns>受信したバイト情報</returns>
        public byte[] ReciveLine()
        {
            try
            {
                // ReadLine waits for the port's NewLine sequence and drops it, so the returned
                // bytes exclude the terminator; characters outside ASCII become '?' when
                // re-encoded.
                return Encoding.ASCII.GetBytes(mSerial.ReadLine());
            }
            catch
            {
                throw new Exception("シリアルポートの受信に失敗しました。");
            }
        }
    }
}
