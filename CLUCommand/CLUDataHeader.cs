/*
 * Describes one recording: its serial number, start and end time, sample count and a
 * DeviceSettingInformation. The filling constructors derive EndDateTime as start + IntervalSecond
 * × (count − 1). The copy constructor also copies the setting object, so headers never share one.
 */
using System;


namespace CLUCommand
{
    /// <summary>
    /// CLU ファイルヘッダー情報
    /// </summary>
    public class CLUDataHeader
    {
        /// <summary>
        /// Read-only after construction; the constructor without a serial leaves it null.
        /// </summary>
        private String mSerialNo;
        private DateTime mStartDateTime;
        private DateTime mEndDateTime;
        private int mDataCount;
        private DeviceSettingInformation mDeviceSetting;

        /// <summary>
        /// シリアル番号
        /// </summary>
        public String SerialNo
        {
            get
            {
                return mSerialNo;
            }
        }

        /// <summary>
        /// データ記録開始日時
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                return mStartDateTime;
            }

            set
            {
                mStartDateTime = value;
            }
        }

        /// <summary>
        /// データ記録終了日時
        /// </summary>
        public DateTime EndDateTime
        {
            get
            {
                return mEndDateTime;
            }

            set
            {
                mEndDateTime = value;
            }
        }

        /// <summary>
        /// データ数
        /// </summary>
        public int DataCount
        {
            get
            {
                return mDataCount;
            }

            set
            {
                mDataCount = value;
            }
        }

        /// <summary>
        /// 機器の設定情報
        /// </summary>
        public DeviceSettingInformation DeviceSetting
        {
            get
            {
                return mDeviceSetting;
            }

            set
            {
                mDeviceSetting = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CLUDataHeader()
        {
        }

        /// <summary>
        /// 全情報を取得して生成
        /// </summary>
        public CLUDataHeader(DateTime inStartDateTime, int inDataCount, DeviceSettingInformation inDeviceSetting)
        {
            mStartDateTime = inStartDateTime;
            // Example: 10 samples at 2 s end 18 s after the start. A count of 0 puts the end one
            // interval before the start.
            mEndDateTime = mStartDateTime.AddSeconds(inDeviceSetting.IntervalSecond * (inDataCount - 1));
            mDataCount = inDataCount;
            mDeviceSetting = inDeviceSetting;
        }

        /// <summary>
        /// CLUDataHeader
        /// </summary>
        public CLUDataHeader(String inSerialNo, DateTime inStartDateTime, int inDataCount, DeviceSettingInformation inDeviceSetting)
        {
            mSerialNo = inSerialNo;
            mStartDateTime = inStartDateTime;
            mEndDateTime = mStartDateTime.AddSeconds(inDeviceSetting.IntervalSecond * (inDataCount - 1));
            mDataCount = inDataCount;
            mDeviceSetting = inDeviceSetting;
        }

        /// <summary>
        /// 情報をコピーしてコンストラクト
        /// </summary>
        public CLUDataHeader(CLUDataHeader inHeader)
        {
            mSerialNo = inHeader.mSerialNo;
            mStartDateTime = inHeader.mStartDateTime;
            mEndDateTime = inHeader.mEndDateTime;
            mDataCount = inHeader.mDataCount;
            // A new setting object is created, so changing the copy's settings leaves the source
            // header untouched.
            mDeviceSetting = new DeviceSettingInformation(inHeader.mDeviceSetting);
        }

        /// <summary>
        /// ヘッダー情報を文字列で取得
        /// </summary>
        public override String ToString()
        {
            String intervalStr = String.Empty;
            // Sub-second intervals print as milliseconds and others as whole seconds, with no
            // unit: 0.5 gives "500" and 30 gives "30".
            if (mDeviceSetting.IntervalSecond < 1.0)
            {
                intervalStr = ((int)Math.Round(mDeviceSetting.IntervalSecond * 1000)).ToString();
            }
            else
            {
                intervalStr = ((int)mDeviceSetting.IntervalSecond).ToString();
            }
            
            // The times show seconds but not milliseconds, joined by " - ", and are followed by
            // the interval text and the sample count.
            return mStartDateTime.ToString("yyyy/MM/dd HH:mm:ss") + " - " + mEndDateTime.ToString("yyyy/MM/dd HH:mm:ss") + " Interval=" + intervalStr + " Count=" + mDataCount.ToString();
        }
    }
}
