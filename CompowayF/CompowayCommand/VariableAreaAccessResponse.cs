/*
 * Keeps the payload bytes from ResponseBase.AnalyedResponse as ElementData, without decoding them.
 */
namespace CompowayF.CompowayCommand
{
    public class VariableAreaAccessResponse : ResponseBase
    {
        private const string MRC = "01";
        private const string SRC_R = "01";
        private const string SRC_W = "02";

        private byte[] mElementData;

        public byte[] ElementData
        {
            get { return mElementData; }
        }

        public VariableAreaAccessResponse()
            : base()
        {
        }

        /// <summary>
        /// Parses at construction. The parameterless constructor leaves ElementData null until
        /// ParsePacket is called.
        /// </summary>
        public VariableAreaAccessResponse(byte[] inPacket)
        {
            ParsePacket(inPacket);
        }

        public override void ParsePacket(byte[] inPacket)
        {
            mElementData = base.AnalyedResponse(inPacket);
        }
    }
}
