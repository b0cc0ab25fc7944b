/*
 * Reads a status reply payload: its first two characters become DriverStatus and the next two
 * become Infomation. An empty payload throws.
 */
using System;
using System.Text;

namespace CompowayF.CompowayCommand
{
  public class StatusAccessResponse : ResponseBase
  {
    private const string MRC = "06";
    private const string SRC = "01";

    private Int16 mDriverStatus;
    public Int16 DriverStatus
    {
      get { return this.mDriverStatus; }
    }

    private string mInfomation;
    public string Infomation
    {
      get { return this.mInfomation; }
    }


    public StatusAccessResponse()
    {
    }


    public StatusAccessResponse(byte[] inPacket)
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
      // Convert.ToInt16 reads the two characters as a decimal number, so "12" gives 12. It throws
      // on non-digit text such as hex letters.
      this.mDriverStatus = System.Convert.ToInt16(Encoding.ASCII.GetString(analyedPacket, 0, 2));
      this.mInfomation = Encoding.ASCII.GetString(analyedPacket, 2, 2);
    }
  }
}
