/*
 * Holds the five values needed to open a serial port: baud rate, data bits, parity, stop bits and
 * a timeout. CLUCommandIF keeps three of these objects in static slots and copies the Compoway one
 * onto its port when the singleton is created, so its values must be set before then. No value is
 * checked here; every int and enum value is stored exactly as given.
 */
using System.IO.Ports;

/// <summary>
/// シリアルポートの設定クラス
/// </summary>
namespace CLUCommand
{
    /// <summary>
    /// シリアルポートの設定クラス
    /// </summary>
    public class SerialSettings
    {
        #region 'メンバ変数
        private int mBaudRate;
        private int mDataBits;
        private System.IO.Ports.Parity mParity;
        private System.IO.Ports.StopBits mStopBit;
        /// <summary>
        /// The unit is not fixed here; CLUCommandIF copies the number unchanged to its port's
        /// Timeout.
        /// </summary>
        private int mTimeout;
        #endregion
        #region 'プロパティ
        /// <summary>
        /// 通信ボーレートを取得・設定
        /// </summary>
        /// <remarks></remarks>
        public int BaudRate
        {
            set { mBaudRate = value; }
            get { return (mBaudRate); }
        }
        /// <summary>
        /// データビットを取得・設定
        /// </summary>
        /// <remarks></remarks>
        public int DataBits
        {
            set { mDataBits = value; }
            get { return (mDataBits); }
        }

        /// <summary>
        /// パリティを取得・設定
        /// </summary>
        /// <remarks></remarks>
        public System.IO.Ports.Parity Parity
        {
            set { mParity = value; }
            get { return (mParity); }
        }

        /// <summary>
        /// ストップビットを取得・設定
        /// </summary>
        /// <remarks></remarks>
        public System.IO.Ports.StopBits StopBits
        {
            set { mStopBit = value; }
            get { return (mStopBit); }
        }

        /// <summary>
        /// 通信タイムアウトを取得・設定
        /// </summary>
        /// <remarks></remarks>
        public int Timeout
        {
            set { mTimeout = value; }
            get { return (mTimeout); }
        }
        #endregion

        #region 'メソッド
        /// <summary>
        /// 既定の初期値
        /// </summary>
        /// <remarks></remarks>
        public SerialSettings() { }
       
        /// <summary>
        /// 指定したパラメータで初期化
        /// </summary>
        /// <param name="inBaudRate"></param>
        /// <param name="inDataBits"></param>
        /// <param name="inParity"></param>
        /// <param name="inStopBit"></param>
        /// <param name="inTimeout"></param>
        /// <remarks></remarks>
        public SerialSettings(int inBaudRate, int inDataBits, System.IO.Ports.Parity inParity, System.IO.Ports.StopBits inStopBit, int inTimeout)
        {
            // Stores the arguments unchanged. The parameterless constructor instead leaves every
            // field at zero, which for Parity is None and for StopBits is None.
            mBaudRate = inBaudRate;
            mDataBits = inDataBits;
            mParity = inParity;
            mStopBit = inStopBit;
            mTimeout = inTimeout;
        }

        #endregion
    }

}
