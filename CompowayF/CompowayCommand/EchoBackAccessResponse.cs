/*
 * Reads an echo-back reply: the payload left after ResponseBase's checks becomes TestData, and an
 * empty payload throws.
 */
using System;
using System.Text;

namespace CompowayF.CompowayCommand
{
  public class EchoBackAccessResponse : ResponseBase
  {
    private const string MRC = "08";
    private const string SRC = "01";
    private string mTestData;
    public string TestData
    {
      get { return this.mTestData; }
    }



    public EchoBackAccessResponse()
    {
    }

    public EchoBackAccessResponse(byte[] inPacket)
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
      // The payload is decoded with Encoding.Default rather than ASCII, so the result depends on
      // the platform's default encoding.
      this.mTestData = Encoding.Default.GetString(analyedPacket);
    }
  }
}
