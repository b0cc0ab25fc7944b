/*
 * Checks an operation instruction reply only through ResponseBase, which throws on a bad frame,
 * end code or response code. No payload fields are stored.
 */
namespace CompowayF.CompowayCommand
{
  public class OperationInstructionAccessResponse : ResponseBase
  {
    private const string MRC = "30";
    private const string SRC = "05";



    public OperationInstructionAccessResponse()
    {
    }


    public OperationInstructionAccessResponse(byte[] inPacket)
    {
      this.ParsePacket(inPacket);
    }



    public override void ParsePacket(byte[] inPacket)
    {
      byte[] analyedPacket = base.AnalyedResponse(inPacket);
    }
  }
}
