/*
 * Builds the echo-back test request: MRC "08", SRC "01", then the test string at one byte per
 * character.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class EchoBackAccessCommand : CommandBase
  {
    private const string MRC = "08";
    private const string SRC = "01";
    private string mTestData;
    public string TestData
    {
      set { this.mTestData = value; }
    }

    public EchoBackAccessCommand(string inNode, string inSubAddress, string inSID, string inTestData)
      : base(inNode, inSubAddress, inSID)
    {
      this.mTestData = inTestData;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("エコーバックテストコマンドを生成します。");
    }

    public override byte[] CreatePacket()
    {
      if (mTestData == null)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Body length is four code bytes plus one byte per character, so "ABC" gives seven bytes. A
      // null string throws before this point.
      byte[] commandData = new byte[4 + mTestData.Length];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC[0];
      commandData[3] = (byte)SRC[1];
      for (int i = 0; i < mTestData.Length; i++)
      {
        // Each char is cast to a byte, so characters above 0xFF keep only their low eight bits.
        commandData[i + 4] = (byte)mTestData[i];
      }
      this.CommandText = commandData;

      return base.CreatePacket();
    }
  }
}
