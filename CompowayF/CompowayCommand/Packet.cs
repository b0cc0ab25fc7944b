/*
 * Holds the framing constants and the node and sub-address shared by requests and replies, plus
 * byte helpers. CreateBCC computes the check byte in both directions.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class Packet
  {
    public const byte STX = 0x02;
    public const byte ETX = 0x03;
    protected const int COM_HEADER_SIZE = 6;
    protected const int RES_HEADER_SIZE = 7;
    protected const int FOOTER_SIZE = 2;

    private string mNode;
    public string Node
    {
      get
      {
        return this.mNode;
      }
      set
      {
        this.mNode = value;
      }
    }

    private string mSubAddress;
    public string SubAddress
    {
      get
      {
        return this.mSubAddress;
      }
      set
      {
        this.mSubAddress = value;
      }
    }



    public Packet()
    {
    }



    public Packet(string inNode, string inSubAddress)
    {
      mNode = inNode;
      mSubAddress = inSubAddress;
    }



    /// <summary>
    /// Splits the value into its high and low byte and ORs each with 0x30, so 0x0102 gives 0x31
    /// then 0x32.
    /// </summary>
    protected byte[] ShortToBytes(Int16 InValue)
    {
      return new byte[]
      {
        (byte)((InValue>>8)|0x30),
        (byte)(InValue|0x30)
      };
    }



    protected byte CreateBCC(byte[] createData, int startPoint, int endPoint)
    {
      byte calcBcc = 0x00;
      if (createData == null)
      {
        return calcBcc;
      }

      if (createData.Length < endPoint)
      {
        return calcBcc;
      }

      if (startPoint > endPoint)
      {
        return calcBcc;
      }

      // XORs bytes from startPoint up to but not including endPoint, so 0x30, 0x30, 0x03 gives
      // 0x03. Null data or a bad range yields 0x00.
      for (int i = startPoint; i < endPoint; ++i)
      {
        calcBcc ^= createData[i];
      }
      return calcBcc;
    }



    protected int ConvertStrNum(string str)
    {
      int rslt = 0;
      for (int i = 0; i < str.Length; i++)
      {
        // Each earlier character lands in a lower byte, so "AB" gives 0x4241. Beyond four
        // characters, high bits are shifted out.
        rslt = rslt << 8;
        rslt += str[str.Length - 1 - i];
      }

      return rslt;
    }
  }
}
