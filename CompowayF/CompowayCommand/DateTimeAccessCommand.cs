/*
 * Builds the time read or time write request. The constructor chosen fixes mIsRead. CreatePacket
 * uses that flag to pick a four-byte read body or a sixteen-byte write body carrying the date as
 * six two-digit ASCII fields.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class DateTimeAccessCommand : CommandBase
  {
    private const string MRC = "07";
    private const string SRC_R = "01";
    private const string SRC_W = "02";

    //DateTime属性値
    private DateTime mDate;
    /// <summary>
    /// Setting Date changes only the value written. It does not turn a read command into a write,
    /// because only the constructor sets the flag.
    /// </summary>
    public DateTime Date
    {
      set { this.mDate = value; }
    }

    //Read Write切り分けフラグ
    private bool mIsRead;


    /// <summary>
    /// 時刻読み出しコマンド
    /// </summary>
    /// <param name="inNode"></param>
    /// <param name="inSubAddress"></param>
    /// <param name="inSID"></param>
    public DateTimeAccessCommand(string inNode, string inSubAddress, string inSID)
      : base(inNode, inSubAddress, inSID)
    {
      this.mIsRead = true;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("時刻情報読み出しコマンドを生成します。");
    }


    /// <summary>
    /// 時刻書き込みコマンド
    /// </summary>
    /// <param name="inNode"></param>
    /// <param name="inSubAddress"></param>
    /// <param name="inSID"></param>
    /// <param name="inDate"></param>
    public DateTimeAccessCommand(string inNode, string inSubAddress, string inSID, DateTime inDate)
      : base(inNode, inSubAddress, inSID)
    {
      this.mDate = inDate;
      this.mIsRead = false;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("時刻情報書き込みコマンドを生成します。");
    }



    /// <summary>
    /// CommandText is rebuilt on each call, so a Date assigned after construction goes into the
    /// next packet.
    /// </summary>
    public override byte[] CreatePacket()
    {
      if (this.mIsRead == true)
      {
        this.CommandText = this.ReadDateTimeInfomation();
        return base.CreatePacket();
      }
      else
      {
        this.CommandText = this.WriteDateTimeInfomation();
        return base.CreatePacket();
      }
    }



    private byte[] ReadDateTimeInfomation()
    {
      return new byte[]
      {
        (byte)MRC[0], (byte)MRC[1],
        (byte)SRC_R[0], (byte)SRC_R[1]
      };
    }



    private byte[] WriteDateTimeInfomation()
    {
      DateTime outTime;
      // Round-trips the stored date through its string form and throws if that text does not parse
      // back.
      if (DateTime.TryParse(mDate.ToString(), out outTime) == false)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Each field is formatted with two digits, and the year is sent as the year minus 2000;
      // month 3 and minute 7 are sent as "03" and "07". Only the first two characters of each
      // formatted value are used.
      return new byte[]
      {
                (byte)MRC[0],(byte)MRC[1],
                (byte)SRC_W[0],(byte)SRC_W[1],
                (byte)(mDate.Year-2000).ToString("00")[0],(byte)(mDate.Year - 2000).ToString("00")[1],
                (byte)mDate.Month.ToString("00")[0],(byte)mDate.Month.ToString("00")[1],
                (byte)mDate.Day.ToString("00")[0],(byte)mDate.Day.ToString("00")[1],
                (byte)mDate.Hour.ToString("00")[0],(byte)mDate.Hour.ToString("00")[1],
                (byte)mDate.Minute.ToString("00")[0],(byte)mDate.Minute.ToString("00")[1],
                (byte)mDate.Second.ToString("00")[0],(byte)mDate.Second.ToString("00")[1]
      };
    }
  }
}
