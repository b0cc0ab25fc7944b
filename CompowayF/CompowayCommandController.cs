/*
 * Sends one request and parses its reply over a serial interface, retrying the send when receiving
 * fails.
 */
using System;
using System.Threading;
using Comm;
using CompowayF.CompowayCommand;


namespace CompowayF
{
  public class CompowayCommandController
  {
    private Comm.SerialIF mSerialIF;
    private int mReciveRetryCount;
    private object mlock = new object();

    /// <summary>
    /// 初期化
    /// </summary>
    public CompowayCommandController(Comm.SerialIF inSerialIF, int inReciveRetryCount)
    {
      mSerialIF = inSerialIF;
      mReciveRetryCount = inReciveRetryCount;
    }



    /// <summary>
    /// パケット送信
    /// </summary>
    /// <param name="inCommand">コマンドパケット</param>
    /// <param name="outResponce">レスポンスパケット</param>
    /// <returns>True：正常終了　False：受信異常(送信リトライ回数オーバー)</returns>
    /// <exception cref="Exception"></exception>
    public bool SendPacket(CommandBase inCommand, ResponseBase outResponce)
    {
      // The lock allows only one send/receive exchange at a time on the shared port.
      lock (mlock)
      {
        if (!mSerialIF.isOpen)
        {
          return false;
        }

        Thread.Sleep(10);
        byte[] reciveData = null;
        // Each attempt rebuilds and resends the packet. With a retry count of zero or less,
        // nothing is sent and false is returned.
        for (int i = 1; i <= mReciveRetryCount; ++i)
        {
          //パケット送信
          mSerialIF.Send(inCommand.CreatePacket());

          //パケット受信
          try
          {
            byte[] packet = mSerialIF.Recive(CompowayCommand.Packet.STX, CompowayCommand.Packet.ETX);
            reciveData = new byte[packet.Length + 1];
            for (int n = 0; n < packet.Length; ++n)
            {
              reciveData[n] = packet[n];
            }
            // The BCC is read separately after the STX-to-ETX part and appended to it, giving the
            // frame shape that ParsePacket checks.
            reciveData[reciveData.Length - 1] = mSerialIF.ReciveBcc();
          }
          catch
          {
            // Only receive failures are retried; exceptions from Send or ParsePacket leave the
            // method.
            reciveData = null;
            continue;
          }

          //レスポンスデータ解析
          outResponce.ParsePacket(reciveData);
          break;
        }

        //送信失敗
        return reciveData != null;
      }
    }
  }
}
