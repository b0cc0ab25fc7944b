/*
 * Builds a fixed four-byte command text from the MRC and SRC codes as ASCII and hands it to
 * CommandBase.CreatePacket. Apart from the node, sub-address and SID given to the base
 * constructor, the command carries no parameters, so every instance sends the same command text.
 */
using LogController;

namespace CompowayF.CompowayCommand
{
    public class VersionPropertyAccessCommand : CommandBase
    {
        private const string MRC = "05";
        private const string SRC = "01";

        public VersionPropertyAccessCommand(string inNode, string inSubAddress, string inSID)
            : base(inNode, inSubAddress, inSID)
        {
            TraceWriter.Instance.OutPutProcessingTraceLine("コントローラ情報読み出しコマンドを生成します。");
        }

        public override byte[] CreatePacket()
        {
            byte[] cmdText = new byte[4]
            {
                (byte)MRC[0],
                (byte)MRC[1],
                (byte)SRC[0],
                (byte)SRC[1]
            };

            base.CommandText = cmdText;

            return base.CreatePacket();
        }
    }
}
