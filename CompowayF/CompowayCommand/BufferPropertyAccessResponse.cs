/*
 * Parses a reply payload after ResponseBase has checked the frame and removed its header and
 * response code. The first eight payload characters become Format and the next four become
 * BufferCount.
 */
using System;
using System.Text;


namespace CompowayF.CompowayCommand
{
  public class BufferPropertyAccessResponse : ResponseBase
  {
    private const string MRC = "05";
    private const string SRC = "03";

    private const short FORMATLENGTH = 8;

    private string mFormat;
    public string Format
    {
      get { return this.mFormat; }
    }

    private int mBufferCount;
    public int BufferCount
    {
      get { return this.mBufferCount; }
    }

    //--------------------------------------------------------------------------------

    public BufferPropertyAccessResponse()
      : base()
    {
    }

    public BufferPropertyAccessResponse(byte[] inPacket)
      : base()
    {
      this.ParsePacket(inPacket);
    }

    public override void ParsePacket(byte[] inPacket)
    {
      byte[] analyedPacket = base.AnalyedResponse(inPacket);
      if (analyedPacket == null)
      {
        throw new Exception("受信レスポンス長異常" + "0" + "byte");
      }

      this.mFormat = Encoding.ASCII.GetString(analyedPacket, 0, FORMATLENGTH);
      // The four characters are read as a decimal number, so "0012" gives 12. A payload shorter
      // than twelve bytes, or non-digit characters, makes this throw.
      this.mBufferCount = System.Convert.ToInt32(Encoding.ASCII.GetString(analyedPacket, FORMATLENGTH, 4));
    }
  }
}
