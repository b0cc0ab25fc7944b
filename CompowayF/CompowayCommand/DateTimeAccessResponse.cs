/*
 * Turns a time reply payload into Date by reading twelve ASCII digits as year, month, day, hour,
 * minute and second, two digits each.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class DateTimeAccessResponse : ResponseBase
  {
    private const string MRC = "07";
    private const string SRC_R = "01";
    private const string SRC_W = "02";

    private DateTime mDate;
    public DateTime Date
    {
      get { return this.mDate; }
    }



    public DateTimeAccessResponse()
    {
    }


    public DateTimeAccessResponse(byte[] inPacket)
    {
      this.ParsePacket(inPacket);
    }



    public override void ParsePacket(byte[] inPacket)
    {
      byte[] analyedPacket = base.AnalyedResponse(inPacket);

      // A reply without payload leaves Date at its previous value instead of throwing.
      if (analyedPacket != null)
      {
        // The two year digits get a "20" prefix, and the fields are joined into slash-and-colon
        // text for Convert.ToDateTime. The payload must therefore hold at least twelve bytes.
        string temp = "20" + ((char)analyedPacket[0]).ToString() + ((char)analyedPacket[1]).ToString()
          + "/" + ((char)analyedPacket[2]).ToString() + ((char)analyedPacket[3]).ToString()
          + "/" + ((char)analyedPacket[4]).ToString() + ((char)analyedPacket[5]).ToString()
          + " " + ((char)analyedPacket[6]).ToString() + ((char)analyedPacket[7]).ToString()
          + ":" + ((char)analyedPacket[8]).ToString() + ((char)analyedPacket[9]).ToString()
          + ":" + ((char)analyedPacket[10]).ToString() + ((char)analyedPacket[11]).ToString();
        this.mDate = System.Convert.ToDateTime(temp);
      }
    }
  }
}
