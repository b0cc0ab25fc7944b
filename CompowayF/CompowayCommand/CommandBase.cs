/*
 * Base of every request class here. It holds the target node, sub-address and SID and wraps a
 * command text into a full frame. Subclasses fill CommandText in their CreatePacket override and
 * then call this CreatePacket, which lays out STX, two node characters, two sub-address
 * characters, one SID character, the command text, ETX and a BCC byte.
 */
using System;
using System.Text;

namespace CompowayF.CompowayCommand
{
  public class CommandBase : Packet
  {
    enum ComHeaderIndex : int
    {
      STX = 0,
      Node_1 = 1,
      Node_2,
      SubAdd_1,
      SubAdd_2,
      SID
    }



    /// <summary>
    /// SID
    /// </summary>
    private string mSID;
    public string SID
    {
      get
      {
        return this.mSID;
      }
      set
      {
        this.mSID = value;
      }
    }

    /// <summary>
    /// コマンドテキスト
    /// </summary>
    private byte[] mCommandText;
    public byte[] CommandText
    {
      get
      {
        return this.mCommandText;
      }
      set
      {
        this.mCommandText = value;
      }
    }



    public CommandBase(string inNode, string inSubAddress, string inSID)
      : base(inNode, inSubAddress)
    {
      mSID = inSID;
    }

    public CommandBase(string inNode, string inSubAddress, string inSID, byte[] inCommandText)
      : base(inNode, inSubAddress)
    {
      mSID = inSID;
      mCommandText = inCommandText;
    }



    private byte[] CreateCommandFrame(byte[] inCommand)
    {
      return CreateCommandFrame(inCommand, Node, SubAddress, SID);
    }


    private byte[] CreateCommandFrame(byte[] inCommand, string inNodeNumber, string inSubAddress, string inSID)
    {
      if (inCommand == null)
      {
        return null;
      }

      // Frame size is header plus body plus ETX and BCC, so a four-byte command text gives a 6 + 4
      // + 2 = 12 byte frame. Only the leading characters of node, sub-address and SID are taken,
      // and shorter strings throw.
      byte[] sendData = new byte[COM_HEADER_SIZE + inCommand.Length + FOOTER_SIZE];

      sendData[(int)ComHeaderIndex.STX] = STX;
      sendData[(int)ComHeaderIndex.Node_1] = (byte)inNodeNumber[0];
      sendData[(int)ComHeaderIndex.Node_2] = (byte)inNodeNumber[1];
      sendData[(int)ComHeaderIndex.SubAdd_1] = (byte)inSubAddress[0];
      sendData[(int)ComHeaderIndex.SubAdd_2] = (byte)inSubAddress[1];
      sendData[(int)ComHeaderIndex.SID] = (byte)inSID[0];

      Array.Copy(inCommand, 0, sendData, COM_HEADER_SIZE, inCommand.Length);

      sendData[sendData.Length - 2] = Packet.ETX;
      // The BCC is the XOR of every byte from the node through ETX, leaving out STX and the BCC
      // slot itself. ResponseBase checks replies over the same range.
      sendData[sendData.Length - 1] = this.CreateBCC(sendData, 1, sendData.Length - 1);

      LogController.TraceWriter.Instance.OutPutDumpTraceLine("[送信]", sendData);

      return sendData;
    }



    public virtual byte[] CreatePacket()
    {
      return CreateCommandFrame(CommandText);
    }



    /// <summary>
    /// Rebuilds the frame from the current CommandText, which also writes another send trace line.
    /// </summary>
    public override string ToString()
    {
      byte[] packet = this.CreateCommandFrame(this.mCommandText);
      return Encoding.ASCII.GetString(packet);
    }
  }
}
