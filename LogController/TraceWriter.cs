/*
 * Appends timestamped trace lines to a log file under the common application data folder, one file
 * per day. Two static switches gate output: processing and dump lines follow one switch, error
 * lines the other. The switches are static, so every instance shares them, including the lazily
 * created Instance. Each call opens the file, appends to it and closes it again, so all three
 * kinds of line interleave in the same daily file.
 */
using System;
using System.IO;

namespace LogController
{
	public class TraceWriter
	{
		//////////////////////////////
		#region メンバ変数
		private static bool		mIsOutPutProcessingLog = false;
		private static bool		mIsOutPutErrorLog = false;

		private static TraceWriter mTraceWriter = null;
		#endregion
		//////////////////////////////



		//////////////////////////////
		#region プロパティ
		public static bool IsOutPutProcessingLog // 処理ログを出力するかどうか
		{
			get { return mIsOutPutProcessingLog; }
			set { mIsOutPutProcessingLog = value; }
		}

		public static bool IsOutPutErrorLog // エラーログを出力するかどうか
		{
			get { return mIsOutPutErrorLog; }
			set{ mIsOutPutErrorLog = value; }
		}

		public static TraceWriter Instance
		{
			get
			{
				// The shared object is created on the first read of Instance and then reused.
				if( mTraceWriter == null ){
					mTraceWriter = new TraceWriter();
				}

				return( mTraceWriter );
			}
		}
		#endregion
		//////////////////////////////



		//////////////////////////////
		#region パブリックメソッド

		public TraceWriter()
		{
		}

		public void OutPutProcessingTraceLine( string inTraceLine )
		{
			if( mIsOutPutProcessingLog == false ){
				return;
			}

			string stFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData ) + @"\TELBEZOManagerLog";
			if (Directory.Exists(stFolderPath) == false){
				Directory.CreateDirectory(stFolderPath);
			}

			// The name takes the current date as year_month_day, so a new file starts each day,
			// and true appends to the file if it already exists.
			StreamWriter cStreamWriter = new StreamWriter( stFolderPath + "\\" + DateTime.Now.ToString( "yyyy_MM_dd" ) + "_TraceWriter.log", true );		// ログファイルの作成

			cStreamWriter.WriteLine( DateTime.Now.ToString("【yyyy/MM/dd HH:mm:ss.fff】") + inTraceLine );
			cStreamWriter.Close();
		}

		public void OutPutDumpTraceLine( string inTraceLine, byte[] inData )
		{
			// Dumps follow the processing switch, not a switch of their own.
			if( mIsOutPutProcessingLog == false ){
				return;
			}

			string stFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData ) + @"\TELBEZOManagerLog";
			if (Directory.Exists(stFolderPath) == false){
				Directory.CreateDirectory(stFolderPath);
			}

			StreamWriter cStreamWriter = new StreamWriter( stFolderPath + "\\" + DateTime.Now.ToString( "yyyy_MM_dd" ) + "_TraceWriter.log", true );		// ログファイルの作成

			cStreamWriter.WriteLine( DateTime.Now.ToString("【yyyy/MM/dd HH:mm:ss.fff】") + inTraceLine );
			cStreamWriter.WriteLine( "  00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F" );
			cStreamWriter.WriteLine( "  -----------------------------------------------" );

			string stData = " ";

			for( int i=0; i<inData.Length; i++ ){
				stData = stData + " " + inData[i].ToString( "X2" );

				if( ( i+1 )%16 == 0 ){
					cStreamWriter.WriteLine( stData );
					stData = " ";
				}
			}

			// If the length is 0 or a multiple of 16, this writes a line holding only the leading
			// space.
			cStreamWriter.WriteLine( stData );

			cStreamWriter.Close();
		}

		public void OutPutErrorTraceLine( string inTraceLine )
		{
			// This is checked on its own, so errors are still logged when processing output is
			// off.
			if( mIsOutPutErrorLog == false ){
				return;
			}

			string stFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData ) + @"\TELBEZOManagerLog";
			if (Directory.Exists(stFolderPath) == false){
				Directory.CreateDirectory(stFolderPath);
			}

			StreamWriter cStreamWriter = new StreamWriter( stFolderPath + "\\" + DateTime.Now.ToString( "yyyy_MM_dd" ) + "_TraceWriter.log", true );		// ログファイルの作成

			cStreamWriter.WriteLine( DateTime.Now.ToString("【yyyy/MM/dd HH:mm:ss.fff】") + inTraceLine );
			cStreamWriter.Close();
		}
		#endregion
		//////////////////////////////
	}
}
