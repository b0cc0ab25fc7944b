/*
 * Splits the payload from ResponseBase.AnalyedResponse into an eight-byte Format string and a
 * Version string made of every remaining byte, both decoded as ASCII.
 */
using System;
using System.Text;

namespace CompowayF.CompowayCommand
{
    public class VersionPropertyAccessResponse : ResponseBase
    {
        private const string MRC = "05";
        private const string SRC = "01";

        //フォーマット情報長
        private const short FORMATLENGTH = 8;

        private string mFormat;
        private string mVersion;

        public string Format
        {
            get { return mFormat; }
        }

        public string Version
        {
            get { return mVersion; }
        }

        public VersionPropertyAccessResponse()
            : base()
        {
        }

        public VersionPropertyAccessResponse(byte[] inPacket)
        {
            ParsePacket(inPacket);
        }

        public override void ParsePacket(byte[] inPacket)
        {
            byte[] tmpData = base.AnalyedResponse(inPacket);
            // A null payload, or one shorter than eight bytes, throws with the received length,
            // shown as 0 for null. Exactly eight bytes gives an empty Version. A 20-byte payload
            // yields 8 format characters and 12 version characters.
            if (tmpData == null || tmpData.Length < FORMATLENGTH)
            {
                throw new Exception("受信レスポンス長異常" + (tmpData == null ? 0 : tmpData.Length).ToString() + "byte");
            }

            mFormat  =Encoding.ASCII.GetString(tmpData, 0, FORMATLENGTH);
            mVersion = Encoding.ASCII.GetString(tmpData, FORMATLENGTH, tmpData.Length - FORMATLENGTH);
        }
    }
}
