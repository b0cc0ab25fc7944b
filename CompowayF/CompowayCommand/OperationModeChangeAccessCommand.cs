/*
 * Builds the operation mode change request: MRC "30", SRC "06", the two-character InstructValue,
 * then every character of the instruction string. A null in either value is rejected.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class OperationModeChangeAccessCommand : CommandBase
  {
    private const string MRC = "30";
    private const string SRC = "06";

    private string mInstructValue;
    public string InstructValue
    {
      get { return this.mInstructValue; }
    }

    private string mInstructString;



    public OperationModeChangeAccessCommand(string inNode, string inSubAddress, string inSID, string inInstructValue, string inInstructString)
      : base(inNode, inSubAddress, inSID)
    {
      this.mInstructValue = inInstructValue;
      this.mInstructString = inInstructString;
      LogController.TraceWriter.Instance.OutPutProcessingTraceLine("動作モード変更コマンドを生成します。");
    }



    public override byte[] CreatePacket()
    {
      if (this.InstructValue == null ||
        this.mInstructString == null)
      {
        throw new Exception("通信データを作成できません。");
      }

      // Length is six fixed bytes plus the string length, so a three-character string gives nine
      // bytes. InstructValue characters beyond the first two are ignored.
      byte[] commandData = new byte[6 + this.mInstructString.Length];
      commandData[0] = (byte)MRC[0];
      commandData[1] = (byte)MRC[1];
      commandData[2] = (byte)SRC[0];
      commandData[3] = (byte)SRC[1];
      commandData[4] = (byte)this.InstructValue[0];
      commandData[5] = (byte)this.InstructValue[1];
      for (int i = 0; i < this.mInstructString.Length; i++)
      {
        // Characters are narrowed to bytes, keeping only their low eight bits.
        commandData[6 + i] = (byte)this.mInstructString[i];
      }

      this.CommandText = commandData;

      return base.CreatePacket();
    }
  }
}
