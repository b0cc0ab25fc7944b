/*
 * Reads a response payload through ResponseBase.AnalyedResponse and stores it as ASCII text in one
 * of two string properties. Address and ElementCount are not taken from the packet, so the caller
 * must set them before calling ParsePacket. Only address "0000" with 7 elements fills
 * SerialNumber, and only address "0010" with 11 elements fills ManagerInfomation. In each case the
 * payload length must equal that count.
 */
using System.Text;

namespace CompowayF.CompowayCommand
{
    public class StringAreaAccessResponse : ResponseBase
    {
        private const string MRC = "41";
        private const string SRC_R = "01";
        private const string SRC_W = "02";
        private const string ADDRESS0000 = "0000";
        private const string ADDRESS0010 = "0010";

        private const int SERIALNO_ELEMENTNUM = 7;
        private const int MANAGERINFO_ELEMENTNUM = 11;

        private string mAddress;
        private int mElementCount;

        // 製番
        private string mSerialNumber;
        // 適用機種
        private string mManagerInfomation;

        public string Address
        {
            get { return mAddress; }
            set { mAddress = value; }
        }
        public int ElementCount
        {
            get { return mElementCount; }
            set { mElementCount = value; }
        }

        public string SerialNumber
        {
            get { return mSerialNumber; }
        }
        public string ManagerInfomation
        {
            get { return mManagerInfomation; }
        }

        public StringAreaAccessResponse()
        {
            mAddress = null;
            mElementCount = 0;

            mSerialNumber = null;
            mManagerInfomation = null;
        }

        /// <summary>
        /// A null payload, or an address, count or length that does not match, stores nothing and
        /// leaves any earlier value in place. Example: Address "0010", ElementCount 11 and an
        /// 11-byte payload give an 11-character ManagerInfomation.
        /// </summary>
        public override void ParsePacket(byte[] inPacket)
        {
            byte[] tmp = base.AnalyedResponse(inPacket);

            if (tmp != null)
            {
                if (mAddress == ADDRESS0000)
                {
                    if (mElementCount == SERIALNO_ELEMENTNUM && tmp.Length == SERIALNO_ELEMENTNUM)
                    {
                        mSerialNumber = Encoding.ASCII.GetString(tmp);
                        return;
                    }
                }

                if (mAddress == ADDRESS0010)
                {
                    if (mElementCount == MANAGERINFO_ELEMENTNUM && tmp.Length == MANAGERINFO_ELEMENTNUM)
                    {
                        mManagerInfomation = Encoding.ASCII.GetString(tmp);
                        return;
                    }
                }
            }
        }
    }
}
