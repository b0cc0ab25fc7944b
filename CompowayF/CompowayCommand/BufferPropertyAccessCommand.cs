/*
 * Builds the request whose body is only the four ASCII characters of MRC "05" and SRC "03". The
 * base class adds the header, ETX and BCC around that body.
 */
namespace CompowayF.CompowayCommand
{
  public class BufferPropertyAccessCommand : CommandBase
  {
    private const string MRC = "05";
    private const string SRC = "03";

    public BufferPropertyAccessCommand(string inNode, string inSubAddress, string inSID)
      : base(inNode, inSubAddress, inSID)
    {
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("本体属性読み出しコマンドを生成します。");
    }

    public override byte[] CreatePacket()
    {
      byte[] commandData = new byte[4];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC[0];
      commandData[3] = (byte)SRC[1];
      // CommandText is rebuilt on every call, so the base frame always carries this fixed
      // four-byte body.
      this.CommandText = commandData;
      return base.CreatePacket();
    }
  }
}
