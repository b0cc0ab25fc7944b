/*
 * Writes a vendor ID, product ID and product name into a CP210X USB device through the native
 * CP210X.dll, then resets it. The constructor stores the three values, and WriteDevice opens
 * device index 0, applies the writes in order, throws at the first nonzero return code, and closes
 * the handle in finally.
 */
using System;
using System.Runtime.InteropServices;

namespace CLUCommand
{
	public class USBDriverAccess
	{
		/// <summary>
		/// Set only by the constructor and read by WriteDevice.
		/// </summary>
		private int mVenderID;
		private int mProductID;
		private string mProductName;
		
		[DllImport("CP210X.dll")]
		public static extern int CP210X_GetNumDevices(ref int lNumDevices);
		
		[DllImport("CP210X.dll")]
		public static extern int CP210X_Open(int lDevice, ref int lHandle);

		[DllImport("CP210X.dll")]
		public static extern int CP210X_Close ( int lHandle ) ;
		
		[DllImport("CP210X.dll")]
		public static extern int CP210X_SetVid( int lHandle ,int lVid) ;

		[DllImport("CP210X.dll")]
		public static extern int CP210X_SetPid( int lHandle ,int lPid) ;
		[DllImport("CP210X.dll")]
		private static extern int CP210X_SetProductString( int lHandle ,string  ProductStr,int  lLength ) ;

		[DllImport("CP210X.dll")]
		public static extern int CP210X_Reset( int lHandle );

		//コンストラクタ
		public USBDriverAccess( int inVenderID, int inProductID ,string inProductName )
		{
			mVenderID = inVenderID ;
			mProductID = inProductID ;
			mProductName = inProductName ;
		}
		
		/// <summary>
		/// Success is signalled only by returning without an exception; the reset runs only after
		/// all three writes return 0.
		/// </summary>
		public void WriteDevice()
		{
			int nLHandle = 0 ;
			
			// A nonzero result means the open failed, so no handle exists and the close in finally
			// is never reached.
			if( CP210X_Open( 0, ref nLHandle ) != 0 )
			{
				//USBの接続に失敗したら
				//「USBデバイスの接続に失敗しました。」とメッセージ表示
				throw new Exception("USBデバイスの接続に失敗しました。");
			}
			//そのまま次の処理に行くと、finallyが実行されるので、Try文を入れる。
			try
			{
				//ベンダー名設定呼び出し
				if( CP210X_SetVid( nLHandle, mVenderID ) != 0 )
				{
					//Vender名の書き込みに失敗したら
					//「USBデバイスへVenderIDの書き込みに失敗しました。」とメッセージ表示
					throw new Exception("USBデバイスへVenderIDの書き込みに失敗しました。");
				}
				//プロダクトID設定呼び出し
				if( CP210X_SetPid( nLHandle, mProductID ) != 0 )
				{
					//プロダクトIDの書き込みに失敗したら
					//「USBデバイスへProductIDの書き込みに失敗しました。」とメッセージ表示
					throw new Exception("USBデバイスへProductIDの書き込みに失敗しました。");
				}
				//プロダクト名設定呼び出し
				if( CP210X_SetProductString( nLHandle, mProductName, mProductName.Length ) != 0 )
				{
					//プロダクト名の書き込みに失敗したら
					//「USBデバイスへProduct名の書き込みに失敗しました。」とメッセージ表示
					throw new Exception("USBデバイスへProduct名の書き込みに失敗しました。");
				}

				//リセット
				CP210X_Reset( nLHandle );

			}
			//catch文の処理
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				//最後に必ずCLOSE処理を実行
				CP210X_Close( nLHandle );
			}
		}
	}
}
