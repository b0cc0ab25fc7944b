/*
 * Subclasses SerialPort so that disposal first closes the stream the port had while open. Open
 * must be called through this type to capture that stream, because it hides rather than overrides
 * the base Open. Dispose then closes the captured stream, ignores an UnauthorizedAccessException
 * from that close, and always continues into the base disposal.
 */
using System;
using System.IO.Ports;
using System.IO;

namespace Comm
{
    /// <summary>
    /// 通信データの送受信を行う通信クラス
    /// </summary>
    public class SafeSerialPort : SerialPort
    {
        /// <summary>
        /// Reference to BaseStream taken right after a successful Open; it stays null until then
        /// and again after Dispose.
        /// </summary>
        private System.IO.Stream SafeBaseStream;

        /// <summary>
        /// SafeSerialPortクラスの初期化を行う。
        /// </summary>
        public SafeSerialPort()
            : base()
        {
            SafeBaseStream = null;
        }
        /// <summary>
        /// SafeSerialPortクラスの初期化を行う。
        /// </summary>
        /// <param name="portName">名前</param>
        /// <param name="baudRate">ボーレート</param>
        /// <param name="parity">パリティビット</param>
        /// <param name="dataBits">データビット</param>
        /// <param name="stopBits">ストップビット</param>
        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
            SafeBaseStream = null;
        }

        public new void Open()
        {
            base.Open();
            // BaseStream is read only here, after base.Open succeeded, because the port has no
            // stream while it is closed.
            SafeBaseStream = this.BaseStream;
        }

        protected override void Dispose(bool disposing)
        {
            // 閉じてあるポートをClose()するとエラーとなるので、その例外は無視する。
            try
            {
                if (SafeBaseStream != null)
                {
                    SafeBaseStream.Close();
                    // Clearing the field means a second Dispose skips the stream close.
                    SafeBaseStream = null;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // 何もしない
            }
            // Runs whether or not the stream close above succeeded.
            base.Dispose(disposing);
        }
    }
}
