/*
 * Validates a mode change reply through ResponseBase alone, so success means no exception was
 * thrown. Nothing from the payload is kept.
 */
namespace CompowayF.CompowayCommand
{
  public class OperationModeChangeAccessResponse : ResponseBase
  {
    private const string MRC = "30";
    private const string SRC = "06";

    public OperationModeChangeAccessResponse()
    {
    }

    public OperationModeChangeAccessResponse(byte[] inPacket)
    {
      this.ParsePacket(inPacket);
    }

    public override void ParsePacket(byte[] inPacket)
    {
      byte[] analyedPacket = base.AnalyedResponse(inPacket);
    }
  }
}
