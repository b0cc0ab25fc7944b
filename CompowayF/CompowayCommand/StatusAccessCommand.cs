/*
 * Builds the status read request, whose body is only the four characters of MRC "06" and SRC "01".
 * The base class adds the header, ETX and BCC.
 */
namespace CompowayF.CompowayCommand
{
  public class StatusAccessCommand : CommandBase
  {
    private const string MRC = "06";
    private const string SRC = "01";

    public StatusAccessCommand(string inNode, string inSubAddress, string inSID)
      : base(inNode, inSubAddress, inSID)
    {
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("ステータス読み出しコマンドを生成します。");
    }

    public override byte[] CreatePacket()
    {
      byte[] commandData = new byte[4];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC[0];
      commandData[3] = (byte)SRC[1];
      this.CommandText = commandData;
      return base.CreatePacket();
    }
  }
}
