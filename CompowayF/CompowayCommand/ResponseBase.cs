/*
 * Base of every reply class; AnalyedResponse checks a received frame and returns only its data
 * part. It validates length, STX and ETX, then the two-character end code, then the BCC, and
 * strips the seven-byte header and two-byte footer. It then reads a four-character response code
 * from the body and drops the first eight body bytes. A failing end code, BCC or response code
 * throws, and EndCode and ResponseCode keep the last values read.
 */
using System;

namespace CompowayF.CompowayCommand
{
  public class ResponseBase : Packet
  {
    /// <summary>
    /// Byte positions in a reply header. Unlike a request, position 5 starts a two-character end
    /// code instead of the SID.
    /// </summary>
    enum RecHeaderIndex : int
    {
      STX = 0,
      Node_1 = 1,
      Node_2,
      SubAdd_1,
      SubAdd_2,
      END_CODE_1,
      END_CODE_2
    }


    enum eEndCode : int
    {
      SUCCESS = 0,                                //正常
      COMMAND_ERROR = 1,                          //コマンドエラー
      PARTY_ERROR = 2,                            //パリティエラー
      FREMING_ERROR = 3,                          //フレーミングエラー
      OVERRUN_ERROR = 4,                          //ｵｰﾊﾞｰﾗﾝｴﾗｰ
      BCC_ERROR = 5,                              //BCCエラー
      FORMAT_ERROR = 6,                           //フォーマットエラー
      SUBADDRESS_ERROR = 7,                       //ｻﾌﾞｱﾄﾞﾚｽｴﾗｰ
      FRAMELEN_ERROR = 8,                         //フレーム長エラー
      PARAM_ERROR = 9,                            //パラメータ異常
    }


    enum eResponseCode : int
    {
      SUCCESS = 0,                                //正常
      NOSUPPORT = 1,                              //非対応コード
      COM_LEN_OVER = 2,                           //通信データ長さオーバー
      COMMAND_LACK = 3,                           //コマンド不可
      AREA_KIND_ERROR = 4,                        //エリア種類指定の異常
      STARTADDRESS_ERROR = 5,                     //先頭アドレス異常
      ELEMENT_COUNT_ERROR = 6,                    //要素数異常
      RESPONSE_LEGNTH_OVER = 7,                   //レスポンス長オーバー
      PARAMATER_ERROR = 8,                        //パラメータ種類値未確定
      OPERATION_ERROR = 9,                        //動作指令禁止
      ERROR = 10,                                 //予期しないエラー
    }



    private string mEndCode;
    public string EndCode
    {
      get { return this.mEndCode; }
    }

    private string mResponseCode;
    public string ResponseCode
    {
      get { return this.mResponseCode; }
    }


    public ResponseBase()
    {
    }


    public virtual void ParsePacket(byte[] inPacket)
    {
      AnalyedResponse(inPacket);
    }



    /// <summary>
    /// The received BCC is the last byte, so the range 1 to Length-1 covers node through ETX, as in
    /// CommandBase.
    /// </summary>
    private bool CheckBCC(byte[] chkData, int startPoint, int endPoint)
    {
      return chkData[chkData.Length - 1].Equals(CreateBCC(chkData, startPoint, endPoint));
    }

    private bool ControlCodeCheck(byte[] resData)
    {
      if (resData[(int)RecHeaderIndex.STX] != Packet.STX)
      {
        return false;
      }
      // ETX is expected just before the trailing BCC byte.
      if (resData[resData.Length - FOOTER_SIZE] != Packet.ETX)
      {
        return false;
      }
      return true;
    }


    private byte[] AnalyzedResponseFrame(byte[] responseData, out eEndCode result)
    {
      // PARAM_ERROR is the result for every early null return, and the only caller ignores this
      // out value.
      result = eEndCode.PARAM_ERROR;
      if (responseData == null)
      {
        return null;
      }

      // Nine bytes is the smallest frame accepted: seven header bytes plus ETX and BCC.
      if (responseData.Length < RES_HEADER_SIZE + FOOTER_SIZE)
      {
        return null;
      }

      if (ControlCodeCheck(responseData) == false)
      {
        return null;
      }

      string temp;
      temp = ((char)responseData[(int)RecHeaderIndex.END_CODE_1]).ToString();
      temp += ((char)responseData[(int)RecHeaderIndex.END_CODE_2]).ToString();
      this.mEndCode = temp;

      // The end code is checked before the BCC, so a reply with a bad end code throws an end code
      // error even if its BCC is also wrong.
      result = CheckEndCode();
      if (result != eEndCode.SUCCESS)
      {
        throw new Exception("終了コード異常：" + this.mEndCode);
      }

      if (!CheckBCC(responseData, 1, responseData.Length - 1))
      {
        result = eEndCode.BCC_ERROR;
        throw new Exception("BCC異常：" + result.ToString());
      }

      // With header and footer removed, a 21-byte frame yields a 12-byte body that starts at frame
      // index 7.
      byte[] analyedResponseData = new byte[responseData.Length - (RES_HEADER_SIZE + FOOTER_SIZE)];
      Array.Copy(responseData, RES_HEADER_SIZE, analyedResponseData, 0, analyedResponseData.Length);
      return analyedResponseData;
    }



    /// <summary>
    /// Maps the four-character code to eResponseCode; any unlisted string maps to ERROR and so
    /// counts as a failure.
    /// </summary>
    private eResponseCode AnalyzedResponseCode()
    {
      eResponseCode analyzedResponseCode;
      switch (this.mResponseCode)
      {
        case "0000": analyzedResponseCode = eResponseCode.SUCCESS; break;
        case "0401": analyzedResponseCode = eResponseCode.NOSUPPORT; break;
        case "1001": analyzedResponseCode = eResponseCode.COM_LEN_OVER; break;
        case "1002": analyzedResponseCode = eResponseCode.COMMAND_LACK; break;
        case "1101": analyzedResponseCode = eResponseCode.AREA_KIND_ERROR; break;
        case "1103": analyzedResponseCode = eResponseCode.STARTADDRESS_ERROR; break;
        case "1003": analyzedResponseCode = eResponseCode.ELEMENT_COUNT_ERROR; break;
        case "110B": analyzedResponseCode = eResponseCode.RESPONSE_LEGNTH_OVER; break;
        case "1100": analyzedResponseCode = eResponseCode.PARAMATER_ERROR; break;
        case "2203": analyzedResponseCode = eResponseCode.OPERATION_ERROR; break;
        default: analyzedResponseCode = eResponseCode.ERROR; break;
      }
      return analyzedResponseCode;
    }


    /// <summary>
    /// Only "00" means success; unlisted codes map to PARAM_ERROR, which also fails.
    /// </summary>
    private eEndCode CheckEndCode()
    {
      eEndCode endCode;
      switch (this.mEndCode)
      {
        case "00": endCode = eEndCode.SUCCESS; break;
        case "0F": endCode = eEndCode.COMMAND_ERROR; break;
        case "10": endCode = eEndCode.PARTY_ERROR; break;
        case "11": endCode = eEndCode.FREMING_ERROR; break;
        case "12": endCode = eEndCode.OVERRUN_ERROR; break;
        case "13": endCode = eEndCode.BCC_ERROR; break;
        case "14": endCode = eEndCode.FORMAT_ERROR; break;
        case "16": endCode = eEndCode.SUBADDRESS_ERROR; break;
        case "18": endCode = eEndCode.FRAMELEN_ERROR; break;
        default: endCode = eEndCode.PARAM_ERROR; break;
      }
      return endCode;
    }


    protected byte[] AnalyedResponse(byte[] response)
    {
      // The raw frame is traced before any check, so rejected frames are still logged.
      LogController.TraceWriter.Instance.OutPutDumpTraceLine("[受信]", response);

      eEndCode endCode;
      byte[] analyedResponseData = AnalyzedResponseFrame(response, out endCode);

      // Body bytes 4 to 7 hold the response code; bytes 0 to 3 are not examined.
      string temp;
      temp = ((char)analyedResponseData[4]).ToString();
      temp += ((char)analyedResponseData[5]).ToString();
      temp += ((char)analyedResponseData[6]).ToString();
      temp += ((char)analyedResponseData[7]).ToString();
      this.mResponseCode = temp;

      if (this.AnalyzedResponseCode() != eResponseCode.SUCCESS)
      {
        throw new Exception("レスポンスコード異常：" + this.mResponseCode);
      }

      // 応答データのみ取り出す
      if (analyedResponseData.Length > 8)
      {
        // Data starts at body byte 8, so a 12-byte body returns four bytes. A body of eight bytes
        // or fewer returns null, which each reply class handles in its own way.
        byte[] resData = new byte[analyedResponseData.Length - 8];
        for (int i = 8; i < analyedResponseData.Length; ++i)
        {
          resData[i - 8] = analyedResponseData[i];
        }
        return resData;
      }
      else
      {
        return null;
      }
    }
  }
}
