/*
 * Builds the command text for a variable-area read or write and passes it to
 * CommandBase.CreatePacket. The form depends only on whether a write value is set: the byte-array
 * constructor or the WriteValue setter makes a write, and otherwise a read is built. Both forms
 * share a 16-byte ASCII header made of MRC, SRC, kind, a four-character address, the bit position
 * and a four-digit element count. A write then appends the raw value bytes.
 */
using System;
using LogController;

namespace CompowayF.CompowayCommand
{
    public class VariableAreaAccessCommand : CommandBase
    {
        private const string MRC = "01";
        private const string SRC_R = "01";
        private const string SRC_W = "02";
        private const string BITPOSITION = "00";

        private string mKind;
        private string mAddress;
        private int mElementCount;
        private byte[] mWriteValue;

        public string Kind
        {
            set { mKind = value; }
        }

        public string Address
        {
            set { mAddress = value; }
        }

        public int ElementCount
        {
            set { mElementCount = value; }
        }

        public byte[] WriteValue
        {
            set { mWriteValue = value; }
        }

        public VariableAreaAccessCommand(string inNode, string inSubAddress, string inSID, string inKind, string inAddress, int inElementCount)
            : base(inNode, inSubAddress, inSID)
        {
            mKind = inKind;
            mAddress = inAddress;
            mElementCount = inElementCount;

            TraceWriter.Instance.OutPutProcessingTraceLine("変数エリア読み出しコマンドを生成します。");
        }

        public VariableAreaAccessCommand(string inNode, string inSubAddress, string inSID, string inKind, string inAddress, byte[] inValue)
            : base(inNode, inSubAddress, inSID)
        {
            mKind = inKind;
            mAddress = inAddress;
	        mWriteValue = inValue;
            // Integer division, so a 6-byte value gives a count of 3, and a 7-byte value also
            // gives 3. A null value throws NullReferenceException here.
            mElementCount = inValue.Length / 2;

            TraceWriter.Instance.OutPutProcessingTraceLine("変数エリア書き込みコマンドを生成します。");
        }

        public override byte[] CreatePacket()
        {
            // If WriteValue is set on an object made with the read constructor, this becomes a
            // write, but the element count stays as it was set rather than being derived from the
            // value.
            if (mWriteValue == null)
            {
                base.CommandText = ReadVariableAreaInfomation();

                return base.CreatePacket();
            }
            else
            {
                base.CommandText = WriteVariableAreaInfomation();

                return base.CreatePacket();
            }
        }

        private byte[] ReadVariableAreaInfomation()
        {
            // Only a null kind or address, or a negative count, is rejected. Kind needs at least
            // two characters and address at least four, or the indexing below throws
            // IndexOutOfRangeException. Any further characters are left out.
            if (mKind == null || mAddress == null || mElementCount < 0)
            {
                throw new Exception("通信データを作成できません。");
            }

            // Each character becomes one byte from its char code. ToString("0000") pads the count,
            // so 5 gives "0005". A count above 9999 gives five digits, and only the first four are
            // sent.
            return new byte[]{
                (byte)MRC[0],
                (byte)MRC[1],
                (byte)SRC_R[0],
                (byte)SRC_R[1],
                (byte)mKind[0], 
                (byte)mKind[1],
                (byte)mAddress[0],
                (byte)mAddress[1],
                (byte)mAddress[2],
                (byte)mAddress[3],
                (byte)BITPOSITION[0], 
                (byte)BITPOSITION[1],
                (byte)mElementCount.ToString("0000")[0],
                (byte)mElementCount.ToString("0000")[1],
                (byte)mElementCount.ToString("0000")[2],
                (byte)mElementCount.ToString("0000")[3]
            };
        }

        private byte[] WriteVariableAreaInfomation()
        {
            if (mKind == null || mAddress == null || mWriteValue == null || mElementCount < 0)
            {
                throw new Exception("通信データを作成できません。");
            }

            // Sixteen header bytes plus the value, so a 4-byte value gives a 20-byte command text.
            byte[] tPacket = new byte[16 + mWriteValue.Length];

            tPacket[0] = (byte)MRC[0];
            tPacket[1] = (byte)MRC[1];
            tPacket[2] = (byte)SRC_W[0];
            tPacket[3] = (byte)SRC_W[1];
            tPacket[4] = (byte)mKind[0];
            tPacket[5] = (byte)mKind[1];
            tPacket[6] = (byte)mAddress[0];
            tPacket[7] = (byte)mAddress[1];
            tPacket[8] = (byte)mAddress[2];
            tPacket[9] = (byte)mAddress[3];
            tPacket[10] = (byte)BITPOSITION[0];
            tPacket[11] = (byte)BITPOSITION[1];
            tPacket[12] = (byte)mElementCount.ToString("0000")[0];
            tPacket[13] = (byte)mElementCount.ToString("0000")[1];
            tPacket[14] = (byte)mElementCount.ToString("0000")[2];
            tPacket[15] = (byte)mElementCount.ToString("0000")[3];

            // Value bytes are copied as given, without the ASCII character conversion used for the
            // header.
            for (int i = 0; i < mWriteValue.Length; i++)
            {
                tPacket[16 + i] = mWriteValue[i];
            }
            
            return tPacket;
        }
    }
}
