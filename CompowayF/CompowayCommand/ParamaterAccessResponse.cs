/*
 * Splits a parameter area reply payload into a four-character kind, a four-character address, a
 * four-digit count and the element bytes that follow.
 */
using System;
using System.Text;

namespace CompowayF.CompowayCommand
{
  public class ParamaterAccessResponse : ResponseBase
  {
    private const string MRC = "02";
    private const string SRC_R = "01";
    private const string SRC_W = "02";

    private string mParamaterKind;
    public string ParamaterKind
    {
      get { return this.mParamaterKind; }
    }

    private string mAddress;
    public string Address
    {
      get { return this.mAddress; }
    }

    private int mElementCount;
    public int ElementCount
    {
      get { return this.mElementCount; }
    }

    private byte[] mElementData;
    public byte[] ElementData
    {
      get { return this.mElementData; }
    }



    public ParamaterAccessResponse()
    {
    }


    public ParamaterAccessResponse(byte[] inPacket)
    {
      this.ParsePacket(inPacket);
    }



    public override void ParsePacket(byte[] inPacket)
    {
      byte[] analyedPacket = base.AnalyedResponse(inPacket);
      // An empty payload leaves all properties at their previous values.
      if (analyedPacket != null)
      {
        this.mParamaterKind = Encoding.ASCII.GetString(analyedPacket, 0, 4);
        this.mAddress = Encoding.ASCII.GetString(analyedPacket, 4, 4);
        // The count is parsed as a decimal number and stored as received, so "8002" stays 8002.
        this.mElementCount = System.Convert.ToInt32(Encoding.ASCII.GetString(analyedPacket, 8, 4));
        // Everything after byte 12 is element data, so a 16-byte payload gives four element bytes.
        // A payload shorter than 12 bytes throws.
        this.mElementData = new byte[analyedPacket.Length - 12];
        for (int i = 0; i < analyedPacket.Length - 12; ++i)
        {
          this.mElementData[i] = analyedPacket[i + 12];
        }
      }
    }
  }
}
