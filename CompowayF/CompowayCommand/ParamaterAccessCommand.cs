/*
 * Builds the parameter area read or write request. Both constructors store the element count plus
 * 8000. CreatePacket builds a sixteen-byte read body when no element data is held, or a write body
 * that appends that data, with kind and address sent as four characters each and the count as four
 * digits.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class ParamaterAccessCommand : CommandBase
  {
    private const string MRC = "02";
    private const string SRC_R = "01";
    private const string SRC_W = "02";

    private string mParamaterKind;
    public string ParamaterKind
    {
      set { this.mParamaterKind = value; }
    }

    private string mAddress;
    public string Address
    {
      set { this.mAddress = value; }
    }

    private int mElementCount;
    public int ElementCount
    {
      // The setter stores the value as given; only the constructors add 8000.
      set { this.mElementCount = value; }
    }

    private byte[] mElementData;
    public byte[] ElementData
    {
      // Assigning non-null data switches the next CreatePacket to a write, and assigning null
      // switches it back to a read.
      set { this.mElementData = value; }
    }



    /// <summary>
    /// パラメータエリア読み出しコマンド
    /// </summary>
    /// <param name="inNode"></param>
    /// <param name="inSubAddress"></param>
    /// <param name="inSID"></param>
    /// <param name="inParamaterKind"></param>
    /// <param name="inAddress"></param>
    /// <param name="inElementCount"></param>
    /// <remarks>要素数に8000加算します。</remarks>
    public ParamaterAccessCommand(string inNode, string inSubAddress, string inSID, string inParamaterKind, string inAddress, int inElementCount)
      : base(inNode, inSubAddress, inSID)
    {
      this.mParamaterKind = inParamaterKind;
      this.mAddress = inAddress;
      // An element count of 1 is stored as 8001 and sent as "8001".
      this.mElementCount = inElementCount + 8000;
      this.mElementData = null;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("パラメータエリア読み出しコマンドを生成します。");
    }



    /// <summary>
    /// パラメータエリア書き込みコマンド
    /// </summary>
    /// <param name="inNode"></param>
    /// <param name="inSubAddress"></param>
    /// <param name="inSID"></param>
    /// <param name="inParamaterKind"></param>
    /// <param name="inAddress"></param>
    /// <param name="inElementCount"></param>
    /// <param name="inElementData"></param>
    /// <remarks>要素数に8000加算します。</remarks>
    public ParamaterAccessCommand(string inNode, string inSubAddress, string inSID, string inParamaterKind, string inAddress, int inElementCount, byte[] inElementData)
      : base(inNode, inSubAddress, inSID)
    {
      this.mParamaterKind = inParamaterKind;
      this.mAddress = inAddress;
      this.mElementCount = inElementCount + 8000;
      this.mElementData = inElementData;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("パラメータエリア書き込みコマンドを生成します。");
    }



    public override byte[] CreatePacket()
    {
      // The choice is made on each call from the current element data, not from which constructor
      // ran.
      if (this.mElementData == null)
      {
        this.CommandText = this.ReadParamaterAreaInfomation();
        return base.CreatePacket();
      }
      else
      {
        this.CommandText = this.WriteParamaterAreaInfomation();
        return base.CreatePacket();
      }
    }



    private byte[] ReadParamaterAreaInfomation()
    {
      // Only counts below zero after the offset are refused, which means inputs under -8000. Kind
      // and address must have at least four characters.
      if (this.mParamaterKind == null ||
          this.mAddress == null ||
          this.mElementCount < 0)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Layout is MRC, SRC_R, four kind characters, four address characters and four count digits.
      // A stored count of 10000 or more formats to five digits, and only the first four are sent.
      return new byte[]
      {
                (byte)MRC[0],(byte)MRC[1],
                (byte)SRC_R[0],(byte)SRC_R[1],
                (byte)mParamaterKind[0],(byte)mParamaterKind[1],(byte)mParamaterKind[2],(byte)mParamaterKind[3],
                (byte)mAddress[0],(byte)mAddress[1],(byte)mAddress[2],(byte)mAddress[3],
                (byte)mElementCount.ToString("0000")[0],
                (byte)mElementCount.ToString("0000")[1],
                (byte)mElementCount.ToString("0000")[2],
                (byte)mElementCount.ToString("0000")[3]
      };
    }



    private byte[] WriteParamaterAreaInfomation()
    {
      if (this.mElementData == null)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Body is four code bytes, then twelve bytes of kind, address and count, then the element
      // data, so four data bytes give a twenty-byte body.
      byte[] commandData = new byte[4 + 12 + this.mElementData.Length];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC_W[0];
      commandData[3] = (byte)SRC_W[1];
      commandData[4] = (byte)mParamaterKind[0];
      commandData[5] = (byte)mParamaterKind[1];
      commandData[6] = (byte)mParamaterKind[2];
      commandData[7] = (byte)mParamaterKind[3];
      commandData[8] = (byte)mAddress[0];
      commandData[9] = (byte)mAddress[1];
      commandData[10] = (byte)mAddress[2];
      commandData[11] = (byte)mAddress[3];
      commandData[12] = (byte)this.mElementCount.ToString("0000")[0];
      commandData[13] = (byte)this.mElementCount.ToString("0000")[1];
      commandData[14] = (byte)this.mElementCount.ToString("0000")[2];
      commandData[15] = (byte)this.mElementCount.ToString("0000")[3];
      for (int i = 0; i < this.mElementData.Length; i++)
      {
        // Element data is copied as raw bytes, unlike the ASCII fields before it.
        commandData[i + 16] = this.mElementData[i];
      }

      return commandData;
    }
  }
}
