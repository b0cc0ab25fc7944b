/*
 * Builds the string area read or write request. Only address "0000" with 7 elements or "0010" with
 * 11 elements is accepted, for reads and writes alike. CreatePacket writes when either string is
 * non-null, copying that many characters from the serial number or the manager information string,
 * and reads otherwise.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class StringAreaAccessCommand : CommandBase
  {
    private const string MRC = "41";
    private const string SRC_R = "01";
    private const string SRC_W = "02";

    private const string ADDRESS0000 = "0000";
    private const string ADDRESS0010 = "0010";
    /// <summary>
    /// Element counts paired with each address; the count is also the number of characters a write
    /// copies.
    /// </summary>
    private const int SERIALNO_ELEMENTNUM = 7;
    private const int MANAGERINFO_ELEMENTNUM = 11;

    private string mAddress;
    private int mElementCount;
    private string mSerialNumber;
    private string mManagerInfomation;



    /// <summary>
    /// 本体情報電文要素数読み出しコマンド
    /// </summary>
    public StringAreaAccessCommand(string inNode, string inSubAddress, string inSID, string inAddress, int inElementCount)
      : base(inNode, inSubAddress, inSID)
    {
      this.mAddress = inAddress;
      this.mElementCount = inElementCount;
      this.mSerialNumber = null;
      // With both strings null, CreatePacket treats this instance as a read.
      this.mManagerInfomation = null;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("文字列エリア読み出しコマンドを生成します。");
    }



    /// <summary>
    /// 本体情報電文要素数書き込みコマンド
    /// </summary>
    public StringAreaAccessCommand(string inNode, string inSubAddress, string inSID, string inAddress, int inElementCount, string inSerialNumber, string inManagerInfomation)
      : base(inNode, inSubAddress, inSID)
    {
      this.mAddress = inAddress;
      this.mElementCount = inElementCount;
      this.mSerialNumber = inSerialNumber;
      this.mManagerInfomation = inManagerInfomation;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("文字列エリア書き込みコマンドを生成します。");
    }



    public override byte[] CreatePacket()
    {
      // Read when both strings are null, otherwise write. Address "0000" is written with the serial
      // number, "0010" with the manager information.
      if (this.mSerialNumber == null && this.mManagerInfomation == null)
      {
        this.CommandText = this.ReadStringAreaInfomation();
        return base.CreatePacket();
      }
      else
      {
        this.CommandText = this.WriteStringAreaInfomation();
        return base.CreatePacket();
      }
    }



    private byte[] ReadStringAreaInfomation()
    {
      // Any other address, or a count that does not match its address, throws before a packet is
      // built.
      if ((mAddress != ADDRESS0000 && mAddress != ADDRESS0010)
        || (mAddress == ADDRESS0000 && mElementCount != SERIALNO_ELEMENTNUM)
        || (mAddress == ADDRESS0010 && mElementCount != MANAGERINFO_ELEMENTNUM))
      {
        throw new Exception("通信データを作成できません。");
      }

      // The count is padded to four digits, so 7 gives "0007".
      return new byte[]
      {
                (byte)MRC[0],(byte)MRC[1],
                (byte)SRC_R[0],(byte)SRC_R[1],
                (byte)mAddress[0],(byte)mAddress[1],(byte)mAddress[2],(byte)mAddress[3],
                (byte)mElementCount.ToString("0000")[0],
                (byte)mElementCount.ToString("0000")[1],
                (byte)mElementCount.ToString("0000")[2],
                (byte)mElementCount.ToString("0000")[3]
      };
    }



    private byte[] WriteStringAreaInfomation()
    {
      if ((mAddress != ADDRESS0000 && mAddress != ADDRESS0010)
        || (mAddress == ADDRESS0000 && mElementCount != SERIALNO_ELEMENTNUM)
        || (mAddress == ADDRESS0010 && mElementCount != MANAGERINFO_ELEMENTNUM))
      {
        throw new Exception("通信データを作成できません。");
      }

      // The body is four code bytes, four address characters and four count digits, then the
      // string, so a "0000" write is 12 + 7 = 19 bytes.
      byte[] commandData = new byte[4 + 4 + 4 + mElementCount];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC_W[0];
      commandData[3] = (byte)SRC_W[1];
      commandData[4] = (byte)mAddress[0];
      commandData[5] = (byte)mAddress[1];
      commandData[6] = (byte)mAddress[2];
      commandData[7] = (byte)mAddress[3];
      commandData[8] = (byte)mElementCount.ToString("0000")[0];
      commandData[9] = (byte)mElementCount.ToString("0000")[1];
      commandData[10] = (byte)mElementCount.ToString("0000")[2];
      commandData[11] = (byte)mElementCount.ToString("0000")[3];
      string elementData;
      // The address alone picks the source string, whichever string is non-null.
      if (mAddress == ADDRESS0000)
      {
        elementData = mSerialNumber;
      }
      else
      {
        elementData = mManagerInfomation;
      }
      // Exactly mElementCount characters are copied: a longer string is cut, a shorter one throws,
      // and each char keeps only its low byte.
      for (int i = 0; i < mElementCount; i++)
      {
        commandData[i + 12] = (byte)elementData[i];
      }

      return commandData;
    }
  }
}
