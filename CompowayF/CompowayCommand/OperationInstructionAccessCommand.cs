/*
 * Builds the operation instruction request, a fixed twelve-byte body. It holds MRC "30", SRC "05",
 * then the instruction code and the two related values from the strings given at construction.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class OperationInstructionAccessCommand : CommandBase
  {
    private const string MRC = "30";
    private const string SRC = "05";

    private string mInstructionCode;
    public string InstructionCode
    {
      get { return this.mInstructionCode; }
    }

    private string mRelationInfo1;
    public string RelationInfo1
    {
      get { return this.mRelationInfo1; }
    }

    private string mRelationInfo2;
    public string RelationInfo2
    {
      get { return this.mRelationInfo2; }
    }



    public OperationInstructionAccessCommand(string inNode, string inSubAddress, string inSID, string inInstructionCode, string inRelationInfo1, string inRelationInfo2)
      : base(inNode, inSubAddress, inSID)
    {
      this.mInstructionCode = inInstructionCode;
      this.mRelationInfo1 = inRelationInfo1;
      this.mRelationInfo2 = inRelationInfo2;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("動作指令コマンドを生成します。");
    }



    public override byte[] CreatePacket()
    {
      // All three strings must be set. The properties are read-only, so only the constructor can
      // supply them.
      if (this.InstructionCode == null ||
        this.RelationInfo1 == null ||
        this.mRelationInfo2 == null)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Four code bytes plus 2 + 2 + 4 characters: the instruction code and RelationInfo1 give two
      // characters each, and RelationInfo2 gives four.
      byte[] commandData = new byte[4 + 8];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC[0];
      commandData[3] = (byte)SRC[1];
      // Only the leading characters are copied, so longer strings are cut and shorter ones throw
      // IndexOutOfRangeException.
      commandData[4] = (byte)this.InstructionCode[0];
      commandData[5] = (byte)this.InstructionCode[1];
      commandData[6] = (byte)this.RelationInfo1[0];
      commandData[7] = (byte)this.RelationInfo1[1];
      commandData[8] = (byte)this.RelationInfo2[0];
      commandData[9] = (byte)this.RelationInfo2[1];
      commandData[10] = (byte)this.RelationInfo2[2];
      commandData[11] = (byte)this.RelationInfo2[3];
      this.CommandText = commandData;

      return base.CreatePacket();
    }
  }
}
