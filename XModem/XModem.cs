/*
 * Receives a file over a serial link with the XModem checksum protocol. XModemSum.recive shortens
 * the port timeout, and ReciveProtocol reads a 131-byte block after each header byte and hands it
 * to Packet, which checks the sum and appends the 128 data bytes. Each block is answered with Ack
 * or Nak, and an Eot ends the transfer.
 */
using System;
using Comm;
using System.Threading;


namespace XModem
{
	public class Packet{
		private const byte Soh = 0x01;
		private const byte Eof = 0x1a;

		/// <summary>
		/// This buffer keeps the size given to the constructor and is never grown, so
		/// inMaxDataLength caps how many bytes a transfer can collect.
		/// </summary>
		private byte[] mData;
		public byte[] Data{
			get{ return mData;}
			set{ mData = value;}
		}

		private int mDataLength;
		public int DataLength{
			get{ return mDataLength;}
			set{ mDataLength = value;}
		}

		public Packet(int inMaxDataLength){
			mData = new byte[inMaxDataLength];
			mDataLength = 0;
		}

		public void ParsePacket(byte inContolCode, byte[] inPacket){
			// inPacket holds the block number, its complement, 128 data bytes and the checksum at
			// index 130. The sum is the low byte of the data bytes added up.
			if(inPacket[130] != CalcSum(inPacket, 2, 128)){
				throw new Exception("パリティエラー");
			}
			// A block sent again because its Ack was lost carries the previous block's number. It is
			// acknowledged and not appended a second time.
			if(inPacket[0] == (byte)(mDataLength / 128)){
				return;
			}
			Array.Copy(inPacket, 2, mData, mDataLength, 128);
			mDataLength += 128;
		}

		private byte CalcSum(byte[] data, int index, int length){
			byte sum = 0;

			for(int i = 0 ; i < length ; i++){
				sum += data[index + i];
			}

			return(sum);
		}
	}

	public abstract class XModem{
		protected const byte Ack = 0x06;
		protected const byte Nak = 0x15;
		protected const byte Eot = 0x04;
		protected const byte Ccc = 0x43;


		protected SerialIF mSerialIF;

		public abstract byte[] recive();

		public XModem(SerialIF inSerialIF){
			mSerialIF = inSerialIF;
		}
	}

	public class XModemSum : XModem{
		private const int mTimeOutSplitCount = 10;
		private int mBufferSize;

		public XModemSum(SerialIF inSerialIF, int inBufferSize) : base(inSerialIF){
			mBufferSize = inBufferSize;
		}

		public override byte[] recive(){
			int time;
			try{
				//タイムアウトの調整
				time = mSerialIF.Timeout;
				// Each read waits one tenth of the configured timeout, so 1000 becomes 100. The
				// finally block restores the original value whether the transfer succeeds or
				// throws.
				mSerialIF.Timeout = time / mTimeOutSplitCount;
			}catch{
				throw new Exception("タイムアウト調整異常");
			}
			try{
				return(ReciveProtocol());
			}catch(Exception e){
				throw e;
			}finally{
				//タイムアウトを戻す
				mSerialIF.Timeout = time;
			}

			
		}

		private byte[] ReciveProtocol(){
			// The opening Nak asks the sender to start in checksum mode. Later Naks ask for the
			// same block again.
			mSerialIF.Send(Nak);
			int tryCount = 0;
			byte com;
			Packet packet = new Packet(mBufferSize);
			while(true){
				try{
					// A failed read or a failed parse sends Nak and retries. Thirty failures in a
					// row abort the transfer.
					com = mSerialIF.ReciveByte();//パケット取得
				}catch{
					mSerialIF.Send(Nak);
					tryCount++;
					// tryCount counts the failures of one block; a good block resets it.
					if(tryCount < 30)continue;
					throw new Exception("受信プロトコル異常です。");
				}
				
				if(com == Eot) break;

				//インデックスの削除、インデックス反転の削除、パリティの取得
				byte[] tmpBuffer;
				try{
					tmpBuffer = mSerialIF.Recive(131);
				}catch{
					mSerialIF.Send(Nak);
					tryCount++;
					if(tryCount < 30)continue;
					throw new Exception("受信プロトコル異常です。");
				}
				try{
					packet.ParsePacket(com, tmpBuffer);
				}catch{
					mSerialIF.Send(Nak);
					tryCount++;
					if(tryCount < 30)continue;
					throw new Exception("受信プロトコル異常です。");
				}
				tryCount = 0;
				try{
					mSerialIF.Send(Ack);
				}catch{
					throw new Exception("Ack送信異常です。");
				}
			}		
			try{
				// The Eot is acknowledged before the buffer is trimmed and returned.
				mSerialIF.Send(Ack);
			}catch{
				throw new Exception("Ack送信異常です。");
			}
			// Only the received bytes are returned, not the rest of the buffer.
			byte[] data = new byte[packet.DataLength];
			Array.Copy(packet.Data, data, packet.DataLength);
			return data;
		}
	}
}
