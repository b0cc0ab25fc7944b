/*
 * Runs a Windows Forms window for a serial logger device reached through the CLUCommandIF
 * singleton. It shows the device clock and battery level every second, lists the record blocks
 * stored on the device, and saves checked blocks as CSV files. It also reads and writes device
 * settings, and opens CSV data files to chart them and edit their measurement parameters. The
 * constructor loads the connection settings. Load builds the panels for UNIDENTIFIED, then
 * searches WMI for the port and connects; WndProc reconnects or resets when a port arrives or is
 * removed. The static CLUDeviceInfo.DeviceKind, the previous kind in bfrConnectDevKind and the
 * loaded file in mData are shared by almost every handler, and DeviceKind must be set before the
 * panels and chart are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CLUCommand;
using LogController;
using ReportControl;
using SimpleErectricPowerChecker.Properties;

namespace SimpleErectricPowerChecker
{
    /// <summary>
    /// Main window. Its handlers share three pieces of state: the device kind held in the static
    /// CLUDeviceInfo.DeviceKind, the previous kind in bfrConnectDevKind, and the file opened in
    /// mData. A System.Timers.Timer polls the device on a thread-pool thread and marshals every
    /// control update back with Invoke.
    /// </summary>
    public class SimpleErectricPowerChecker : Form
    {
        /// <summary>
        /// ロギング開始をお願いするメッセージ
        /// </summary>
        private const string MSG_ERR_POWEROFF = "接続機器の電源が入っていないかREC中である可能性があります。\n" +
                                                "電源投入後、USBを差し直して下さい。";
        /// <summary>
        /// 電圧最小値
        /// </summary>
        private const double VOLTAGE_MIN_VALUE = 1.0;
        /// <summary>
        /// 力率最小値
        /// </summary>
        private const double PF_MIN_VALUE = 0.01;
        /// <summary>
        /// 力率最大値
        /// </summary>
        private const double PF_MAX_VALUE = 1.00;
        /// <summary>
        /// 力率デフォルト値
        /// </summary>
        private const double PF_DEFAULT_VALUE = 0.8;
        /// <summary>
        /// ローカット最小値
        /// </summary>
        private const double LOWCUT_MIN_VALUE = 0.1;
        /// <summary>
        /// ローカット最大値
        /// </summary>
        private const double LOWCUT_MAX_VALUE = 19.9;

        /// <summary>
        ///チャートのシリーズ区分
        /// </summary>
        private const string CHT_SERIESAREA = "ChtSeries";
        /// <summary>
        ///チャートのチャート区分
        /// </summary>
        private const string CHT_CHARTAREA = "ChtChartArea";

        /// <summary>
        ///「記録開始日時」記録無しの場合の表示
        /// </summary>
        private const string DATETIME_NONE_STRING = "----/--/-- --:--:--";
        /// <summary>
        ///「電池状態」通信失敗時の表示
        /// </summary>
        private const string BATTERY_NONE_STRING = "---%";
        /// <summary>
        ///「記録データ数」記録無しの場合の表示
        /// </summary>
        private const string DATACOUNT_NONE_STRING = "------";


        /// <summary>
        ///接続機器の取得バイナリデータ
        /// </summary>
        private CLUCommand.CLUData mData;
        /// <summary>
        ///定時時間取得タイマー
        /// </summary>
        private System.Timers.Timer mPeriodicTimer;

        /// <summary>
        ///WM(Windowsメッセージ)
        /// </summary>
        private enum WM : uint
        {
            /// <summary>
            /// The one window message WndProc reacts to; any other message goes straight to the
            /// base WndProc.
            /// </summary>
            WM_DEVICECHANGE = 0x0219 // デバイスの構成が変更された
        }

        /// <summary>
        ///DBT_DEVICECHANGE(デバイスに関する通知)
        /// </summary>
        private enum DBT_DEVICECHANGE : int
        {
            /// <summary>
            /// WParam codes of WM_DEVICECHANGE. WndProc treats arrival as a connect trigger, and
            /// treats both remove-complete and nodes-changed as a possible removal of the connected
            /// port.
            /// </summary>
            DBT_DEVICEARRIVAL = 0x8000, // デバイスが挿入された/構成に新規に追加された
            DBT_DEVICEREMOVECOMPLETE = 0x8004, // デバイスが削除された
            DBT_DEVNODES_CHANGED = 0x0007, // デバイス構成が変更された
        }

        /// <summary>
        ///DBT_DEVTP(デバイスの種別)
        /// </summary>
        private enum DBT_DEVTP : int
        {
            /// <summary>
            /// Values of the header's device-type field. WndProc only acts on DBT_DEVTYP_PORT;
            /// every other type passes through untouched.
            /// </summary>
            DBT_DEVTYP_OEM = 0x00000000,//フォーマットなしのOEM定義のデバイスの種類。
            DBT_DEVTYP_DEVNODE = 0x00000001,//基本的なデバイスのノード。
            DBT_DEVTYP_VOLUME = 0x00000002,//フォーマット済みのストレージ ボリューム。
            DBT_DEVTYP_PORT = 0x00000003,//シリアル ポートまたはパラレル ポートです。
            DBT_DEVTYP_NET = 0x00000004,//ネットワーク リソース。
            DBT_DEVTYP_DEVICEINTERFACE = 0x00000005,//デバイス インターフェイス クラス。
            DBT_DEVTYP_HANDLE = 0x00000006,//ファイルまたはボリュームのデバイスのハンドル。
        }

        ///<summary >
        ///DEV_BROADCAST_Vの変数
        ///</summary> 
        private struct DEV_BROADCAST_VOLUME
        {
            /// <summary>
            /// The three uint fields match the size, device-type and reserved fields at the start
            /// of the Win32 broadcast header. WndProc reads the port name as a Unicode string that
            /// starts right after Marshal.SizeOf of this struct.
            /// </summary>
            public uint dbcv_size; 
            public uint dbcv_devicetype; 
            public uint dbcv_reserved; 

            ///<summary >
            ///コンストラクタ
            ///</summary>
            ///<param name="size">DEV_BROADCAST_Vのサイズ</param> 
            ///<param name="devicetype">DEV_BROADCAST_Vの種別</param> 
            ///<param name="reserved">DEV_BROADCAST_Vの予約</param> 
            public DEV_BROADCAST_VOLUME( uint size, uint devicetype, uint reserved ) 
            {
                this.dbcv_size = size;  
                this.dbcv_devicetype = devicetype;  
                this.dbcv_reserved = reserved; 
            }
        }

        /// <summary>
        ///直前に実施した機器設定
        /// </summary>
        private CLUCommand.DeviceKindEnum bfrConnectDevKind;
        /// <summary>
        ///メッセージ表示用のデリゲート
        /// </summary>
        delegate void ShowMessageDelegate(string message);
        /// <summary>
        ///「適用回路」接続機器に応じた電圧初期値の取得
        /// DeviceKind： 接続機器
        /// </summary>
        /// <returns>電圧初期値</returns>  
        private double DEVICE_VOLT_DEFAULT(CLUCommand.DeviceKindEnum DeviceKind)
        {
            // Only UNIDENTIFIED, ZN_CTC11 and ZN_DCC11 have a default, and any other kind gives 0.0.
            // The callers here pass ZN_CTC11 or ZN_DCC11.
            double dblVolt = 0.0;
            if (DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                dblVolt = 100.0;
            }
            else if (DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                // 12.0 matches the first ZN_DCC11 mode entry "1: 12V", which
                // DispChangeDeviceSetting selects at the same time.
                dblVolt = 12.0;
            }
            return dblVolt;
        }
        /// <summary>
        ///「適用回路」接続機器に応じたVmaxの設定取得
        /// DeviceKind： 接続機器
        /// </summary>
        /// <returns>電圧最大値</returns>  
        private double DEVICE_VOLT_MAX(CLUCommand.DeviceKindEnum DeviceKind)
        {
            // Upper voltage limit used by the Leave checks: 6500.0 for UNIDENTIFIED/ZN_CTC11 and 500.0
            // for ZN_DCC11. Any other kind gives 0.0, so every entry fails the range check.
            double dblVolt = 0.0;
            if (DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                dblVolt = 6500.0;
            }
            else if (DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                dblVolt = 500.0;
            }
            return dblVolt;
        }
        /// <summary>
        ///「動作モード」接続機器に応じた動作モードのプルダウンリスト項目を取得する。
        /// DeviceKind： 接続機器
        /// intItemIdx： プルダウンリストインデックス
        /// </summary>
        /// <returns>動作モード(プルダウンリスト)</returns>  
        private string DEVICE_SETTING_MODE(CLUCommand.DeviceKindEnum DeviceKind, int intItemIdx)
        {
            // Returns an empty string for an index outside the list or for a kind not handled
            // here, so callers only add valid indices.
            String strMode = string.Empty;
            // Item order is significant: the selected index + 1 is sent as the device mode number,
            // and the last entry (index 4 here, 2 in strMode2) is the user-setting entry that
            // unlocks the circuit fields.
            string[] strMode1 = { "1: 1p2、100V、50Hz、PF=0.8", "2: 3p3、220V、50Hz、PF=0.8", "3: 1p2、100V、60Hz、PF=0.8", "4: 3p3、220V、60Hz、PF=0.8", "5: User Setting" };
            string[] strMode2 = { "1: 12V ", "2: 24V ", "3: User Setting" };
            if (DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                if (intItemIdx >= 0 && intItemIdx < strMode1.Length)
                {
                    strMode = strMode1[intItemIdx];
                }
            }
            else if (DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                if (intItemIdx >= 0 && intItemIdx < strMode2.Length)
                {
                    strMode = strMode2[intItemIdx];
                }
            }
            return strMode;
        }
        /// <summary>
        ///「収録モード」収録モードのプルダウンリスト項目を取得する。
        /// intItemIdx： プルダウンリストインデックス
        /// </summary>
        /// <returns>収録モード(プルダウンリスト)</returns>  
        private String DEVICE_SETTING_MEMORY(int intItemIdx)
        {
            // Index 0 "Stop" and 1 "Ring" line up with the casts to
            // DeviceSettingInformation.MemoryT in DownloadDeviceSetting and BtmUpload, which use
            // the combo index directly as the enum value.
            String strMemory = String.Empty;
            String[] strMemory1 = { "Stop", "Ring" };
            if (intItemIdx >= 0 && intItemIdx < strMemory1.Length)
            {
                strMemory = strMemory1[intItemIdx];
            }
            return strMemory;
        }

        /// <summary>
        ///直近に入力された力率
        /// </summary>
        private string mTxtMeasurementParamsPF = string.Empty;
        /// <summary>
        ///直近に入力された電圧
        /// </summary>
        private string mTxtMeasurementParamsVoltage = string.Empty;

        /// <summary>
        ///コンボボックス情報保存用
        /// </summary>
        public class CmbItemInterval
        {
            /// <summary>
            ///プルダウンリスト名称(Valueメンバ)
            /// </summary>
            public const String ITEM_VALUE_NAME = "ItemValue";
            /// <summary>
            ///プルダウンリスト表示文字列(DispValueメンバ)
            /// </summary>
            public const String ITEM_DISPVALUE_NAME = "ItemDispValue";

            /// <summary>
            ///プルダウンの項目名
            /// </summary>
            public Int32 ItemValue
            {
                get;
                set;
            }
            /// <summary>
            ///プルダウンリストの値
            /// </summary>
            public String ItemDispValue
            {
                get;
                set;
            }

            /// <summary>
            ///コンストラクタ
            /// </summary>
            /// <param name="itemValue">プルダウンの情報</param>
            /// <param name="itemDspValue">プルダウンの値</param>
            public CmbItemInterval(int itemValue, string itemDspValue)
            {
                // ItemValue is the list position and ItemDispValue the label. The combo's
                // ValueMember and DisplayMember refer to these properties by the ITEM_VALUE_NAME
                // and ITEM_DISPVALUE_NAME strings.
                this.ItemValue = itemValue;
                this.ItemDispValue = itemDspValue;
            }
            /// <summary>
            ///プルダウンのテキスト表示
            /// </summary>
            /// <returns>表示文字列</returns>
            public override string ToString()
            {
                // Returning the label lets the item show correctly in any list that does not set
                // DisplayMember.
                return this.ItemDispValue;
            }
        }

        /// <summary>
        /// InitializeComponent must run first so that this.Text and the controls exist. Everything
        /// else here only sets static connection and logging state, which must be in place before
        /// Load calls SearchDevice and DeviceConnect.
        /// </summary>
        public SimpleErectricPowerChecker()
        {
            InitializeComponent();

            //プロダクトのバージョンをタイトルに追加する。
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Appends the product version parts of the executing assembly, so a product version
            // 1.2.3 adds " ver.1.2.3" to the title.
            this.Text = this.Text + " ver."
                      + ver.ProductMajorPart.ToString() + "."
                      + ver.ProductMinorPart.ToString() + "."
                      + ver.ProductBuildPart.ToString();
            
            //接続機器を未接続状態に設定する
            CLUDeviceInfo.DeviceKind = DeviceKindEnum.UNIDENTIFIED;
            
            //接続パラメータを保存済みの値に初期化する。
            CLUCommandIF.Node = Settings.Default.Node;
            // Node, SubAddress and SID are static on CLUCommandIF, so they apply to every later
            // command sent through CLUCommandIF.Instance.
            CLUCommandIF.SubAddress = Settings.Default.SubAddress;
            CLUCommandIF.SID = Settings.Default.SID;
            // One serial setting per protocol. All three take the same Settings.Default.Timeout,
            // and BtmClearDeviceData later restores the timeout from the Compoway copy.
            CLUCommandIF.SerialSettingsCompoway = new SerialSettings(
                Settings.Default.BaudRateForCompoway,
                Settings.Default.DataBitsForCompoway,
                Settings.Default.ParityForCompoway,
                Settings.Default.StopBitsForCompoway,
                Settings.Default.Timeout );
            CLUCommandIF.SerialSettingsXModemSum = new SerialSettings(
                Settings.Default.BaudRateForXModemSum,
                Settings.Default.DataBitsForXModemSum,
                Settings.Default.ParityForXModemSum,
                Settings.Default.StopBitsForXModemSum,
                Settings.Default.Timeout);
            CLUCommandIF.SerialSettingsXModemCRC = new SerialSettings(
                Settings.Default.BaudRateForXModemCRC,
                Settings.Default.DataBitsForXModemCRC,
                Settings.Default.ParityForXModemCRC,
                Settings.Default.StopBitsForXModemCRC,
                Settings.Default.Timeout);
            // Retry count and XMODEM buffer size are also static and are read by CLUCommandIF when
            // it talks to the device.
            CLUCommandIF.ReciveRetryCount = Settings.Default.ReciveRetryCount;
            CLUCommandIF.XmodemBufferSize = Settings.Default.XModemBufferSize;

            //起動時のログオプトを設定値から取得する。
            TraceWriter.IsOutPutProcessingLog = Settings.Default.IsOutPutProcessingLog;
            // Both log flags are static on TraceWriter, so every OutPutErrorTraceLine and
            // OutPutProcessingTraceLine call in this class honours them.
            TraceWriter.IsOutPutErrorLog = Settings.Default.IsOutPutErrorLog;
            //直近に実施した機器の設定初期値
            bfrConnectDevKind = DeviceKindEnum.UNIDENTIFIED;
        }

        /// <summary>
        ///「機器の設定」パネルの表示内容を切り替える。
        /// KindEnum：機器の種別
        /// initialize ：初期化時にはtrueが設定される。
        /// </summary>
        private void DispChangeDeviceSetting(CLUCommand.DeviceKindEnum KindEnum, bool initialize)
        {
            // With initialize true the previous kind is forgotten, so the lists below are rebuilt.
            // With false, a kind equal to bfrConnectDevKind skips the whole rebuild. This method
            // never updates bfrConnectDevKind itself: Load and WndProc set it after both
            // DispChangeDeviceSetting and DispChangeDeviceData have run, so both see the same
            // previous kind.
            if (initialize)
            {
                bfrConnectDevKind = DeviceKindEnum.UNIDENTIFIED;
            }
            else
            {
                if (KindEnum.Equals(bfrConnectDevKind) == true)
                {
                    // Returning here keeps whatever the user or DownloadDeviceSetting put into the
                    // controls for the same device kind.
                    return;//直前の表示内容において、有効な値が存在しなかったため、コンボボックスの初期化を行わない。
                }
            }
            // The type, frequency and memory lists are refilled only while bfrConnectDevKind still
            // holds UNIDENTIFIED, its starting value. Once another kind has been recorded, these lists
            // keep the items they already have.
            if (bfrConnectDevKind.Equals(DeviceKindEnum.UNIDENTIFIED))
            {
                //適用回路プルダウンリストの編集
                this.CmbDeviceSettingType.Items.Clear();
                // Index 0 is Type1p2 and index 1 is Type3p3. DownloadDeviceSetting and BtmUpload
                // cast between this index and DeviceSettingInformation.TypeT, so the add order
                // must stay the same.
                this.CmbDeviceSettingType.Items.Add(DeviceSettingInformation.TypeTStr(DeviceSettingInformation.TypeT.Type1p2));
                this.CmbDeviceSettingType.Items.Add(DeviceSettingInformation.TypeTStr(DeviceSettingInformation.TypeT.Type3p3));
                this.CmbDeviceSettingType.SelectedIndex = 0;

                //周波数プルダウンリストの編集
                this.CmbDeviceSettingFreq.Items.Clear();
                // Index 0 is 50 Hz and 1 is 60 Hz, and is cast to and from
                // DeviceSettingInformation.FreqT elsewhere.
                this.CmbDeviceSettingFreq.Items.Add(DeviceSettingInformation.FreqTStr(DeviceSettingInformation.FreqT.Freq50));
                this.CmbDeviceSettingFreq.Items.Add(DeviceSettingInformation.FreqTStr(DeviceSettingInformation.FreqT.Freq60));
                this.CmbDeviceSettingFreq.SelectedIndex = 0;

                //収録モード選択
                this.CmbDeviceSettingMemory.Items.Clear();
                // Both memory entries come from DEVICE_SETTING_MEMORY so the labels and index
                // order stay in one place.
                this.CmbDeviceSettingMemory.Items.Add(DEVICE_SETTING_MEMORY(0));
                this.CmbDeviceSettingMemory.Items.Add(DEVICE_SETTING_MEMORY(1));
                this.CmbDeviceSettingMemory.SelectedIndex = 0;
            }
            // UNIDENTIFIED, the no-device state, gets the same layout as ZN_CTC11 but reads
            // nothing from the device.
            if (KindEnum.Equals(DeviceKindEnum.UNIDENTIFIED) || KindEnum.Equals(DeviceKindEnum.ZN_CTC11))
            {
                //「動作モード」ラベル
                this.LblDeviceSettingMode.Text = "動作モード";
                //「動作モード」プルダウンリスト
                this.CmbDeviceSettingMode.Items.Clear();
                // Selecting index 0 below fires CmbDeviceSettingMode_SelectedIndexChanged, which
                // fills the Mode1 preset into the type, voltage, frequency and PF controls.
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 0));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 1));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 2));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 3));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 4));
                this.CmbDeviceSettingMode.SelectedIndex = 0;
                //「電圧(V)」ラベルと入力フィールドの表示位置
                this.LblDeviceSettingVoltage.Location = new Point(15, 74);
                // Gives the default voltage for this kind (100.0 for ZN_CTC11) as text "100.0"
                // with one decimal place.
                this.TxtDeviceSettingVoltage.Location = new Point(204, 71);
                //「電圧(V)」テキスト値と入力規制
                this.TxtDeviceSettingVoltage.Text = DEVICE_VOLT_DEFAULT(DeviceKindEnum.ZN_CTC11).ToString("0.0");
                // An empty ContextMenu replaces the TextBox's built-in right-click menu, so text
                // cannot be pasted through it and entry goes through the KeyPress digit filter.
                this.TxtDeviceSettingVoltage.ContextMenu = new ContextMenu();
                //「適用回路」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingType.Visible = true;
                this.CmbDeviceSettingType.Visible = true;
                this.CmbDeviceSettingType.SelectedIndex = 0;
                //「周波数(Hz)」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingFreq.Visible = true;
                this.CmbDeviceSettingFreq.Visible = true;
                this.CmbDeviceSettingFreq.SelectedIndex = 0;
                //「力率」入力フィールドの表示制御
                this.LblDeviceSettingPF.Visible = true;
                this.TxtDeviceSettingPF.Visible = true;
                // Formats 0.8 as "0.80", the same two-decimal form the Leave check and
                // DownloadDeviceSetting use.
                this.TxtDeviceSettingPF.Text = PF_DEFAULT_VALUE.ToString("0.00");
                this.TxtDeviceSettingPF.ContextMenu = new ContextMenu();
                //「記録間隔"(sec)"」プルダウンリストの編集
                List<CmbItemInterval> ItemsIntervals = new List<CmbItemInterval>();
                // Seven intervals from 1 s to 60 s. IndexToIntervalT and IntervalTToIndex convert
                // between this list position and DeviceSettingInformation.IntervalT using the
                // device kind.
                ItemsIntervals.Add(new CmbItemInterval(0, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval1s)));
                ItemsIntervals.Add(new CmbItemInterval(1, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval2s)));
                ItemsIntervals.Add(new CmbItemInterval(2, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval5s)));
                ItemsIntervals.Add(new CmbItemInterval(3, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval10s)));
                ItemsIntervals.Add(new CmbItemInterval(4, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval20s)));
                ItemsIntervals.Add(new CmbItemInterval(5, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval30s)));
                ItemsIntervals.Add(new CmbItemInterval(6, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval60s)));
                // Items carry their index as the value. The ZN_DCC11 list adds 500 ms in front, so
                // the same index means a different interval for each kind.
                this.CmbDeviceSettingInterval.DataSource = ItemsIntervals;
                this.CmbDeviceSettingInterval.ValueMember = CmbItemInterval.ITEM_VALUE_NAME;
                this.CmbDeviceSettingInterval.DisplayMember = CmbItemInterval.ITEM_DISPVALUE_NAME;
                // Binding a new DataSource replaces the previous list entirely, so switching kinds
                // never leaves items from the other kind.
                this.CmbDeviceSettingInterval.SelectedIndex = 0;
                //「ローカット」ラベルとテキスト入力フィールドの表示制御
                this.LblDeviceSettingLowCut.Visible = true;
                this.TxtDeviceSettingLowCut.Visible = true;
                // The low-cut field starts at its minimum, 0.1, which TxtDeviceSettingLowCut_Leave
                // accepts.
                this.TxtDeviceSettingLowCut.Text = LOWCUT_MIN_VALUE.ToString();
                this.TxtDeviceSettingLowCut.ContextMenu = new ContextMenu();
                //「収録モード」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingMemory.Visible = false;
                // The memory row stays hidden for both kinds, but its SelectedIndex is still sent
                // by BtmUpload.
                this.CmbDeviceSettingMemory.Visible = false;
                this.CmbDeviceSettingMemory.SelectedIndex = 0;
                //零点調整値お知らせ
                this.GrpBxDeviceSettingZeroAdj.Visible = false;

                //デバイスの設定値を取得して表示する。
                if (KindEnum.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    //デバイスの設定値を取得して表示する。
                    DownloadDeviceSetting();
                }
            }
            else if (KindEnum.Equals(DeviceKindEnum.ZN_DCC11))
            {
                //「動作モード」プルダウンリスト
                this.CmbDeviceSettingMode.Items.Clear();
                // Three ZN_DCC11 entries; index 2 is the user-setting entry that BtmUpload and the
                // mode handlers treat specially.
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 0));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 1));
                this.CmbDeviceSettingMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 2));
                this.CmbDeviceSettingMode.SelectedIndex = 0;
                //「電圧(V)」ラベルと入力フィールドの表示位置
                this.LblDeviceSettingVoltage.Location = new Point(15, 49);
                // Moves the voltage field into the row freed by the hidden circuit-type combo.
                this.TxtDeviceSettingVoltage.Location = new Point(204, 46);
                //「電圧(V)」テキスト値と入力規制
                this.TxtDeviceSettingVoltage.Text = DEVICE_VOLT_DEFAULT(DeviceKindEnum.ZN_DCC11).ToString("0.0");
                this.TxtDeviceSettingVoltage.ContextMenu = new ContextMenu();
                //「適用回路」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingType.Visible = false;
                this.CmbDeviceSettingType.Visible = false;
                // The hidden type and frequency combos keep index 0 so that BtmUpload can still
                // cast a valid index.
                this.CmbDeviceSettingType.SelectedIndex = 0;
                //「周波数(Hz)」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingFreq.Visible = false;
                this.CmbDeviceSettingFreq.Visible = false;
                this.CmbDeviceSettingFreq.SelectedIndex = 0;
                //「力率」入力フィールドの表示制御
                this.LblDeviceSettingPF.Visible = false;
                this.TxtDeviceSettingPF.Visible = false;
                // PF and low-cut fields are blanked here; the mode handler and
                // DownloadDeviceSetting fill them again.
                this.TxtDeviceSettingPF.Text = "";
                //「記録間隔"(sec)"」プルダウンリストの編集
                List<CmbItemInterval> ItemsIntervals = new List<CmbItemInterval>();
                ItemsIntervals.Add(new CmbItemInterval(0, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval500ms)));
                ItemsIntervals.Add(new CmbItemInterval(1, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval1s)));
                ItemsIntervals.Add(new CmbItemInterval(2, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval2s)));
                ItemsIntervals.Add(new CmbItemInterval(3, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval5s)));
                ItemsIntervals.Add(new CmbItemInterval(4, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval10s)));
                ItemsIntervals.Add(new CmbItemInterval(5, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval20s)));
                ItemsIntervals.Add(new CmbItemInterval(6, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval30s)));
                ItemsIntervals.Add(new CmbItemInterval(7, DeviceSettingInformation.IntervalTToStr(DeviceSettingInformation.IntervalT.Interval60s)));
                // Eight items, with 500 ms at index 0, so each index here is one step shorter than
                // the same index in the ZN_CTC11 list.
                this.CmbDeviceSettingInterval.DataSource = ItemsIntervals;
                this.CmbDeviceSettingInterval.ValueMember = CmbItemInterval.ITEM_VALUE_NAME;
                this.CmbDeviceSettingInterval.DisplayMember = CmbItemInterval.ITEM_DISPVALUE_NAME;
                this.CmbDeviceSettingInterval.SelectedIndex = 0;
                //「ローカット」ラベルとテキスト入力フィールドの表示制御
                this.LblDeviceSettingLowCut.Visible = false;
                this.TxtDeviceSettingLowCut.Visible = false;
                this.TxtDeviceSettingLowCut.Text = "";
                //「収録モード」ラベルとプルダウンリストの表示制御
                this.LblDeviceSettingMemory.Visible = false;
                this.CmbDeviceSettingMemory.Visible = false;
                this.CmbDeviceSettingMemory.SelectedIndex = 0;
                //零点調整値お知らせ
                this.GrpBxDeviceSettingZeroAdj.Visible = true;
                this.TxtDeviceSettingZeroAdj.Text = "";
                
                //デバイスの設定値を取得して表示する。
                DownloadDeviceSetting();
            }
        }

        /// <summary>
        ///「データ閲覧/修正」ビューの表示内容切り替えを行う
        /// KindEnum：機器の種別
        /// initialize ：初期化時にはtrueが設定される。
        /// </summary>
        private void DispChangeDeviceData(CLUCommand.DeviceKindEnum KindEnum, bool initialize)
        {
            // Same previous-kind rule as DispChangeDeviceSetting: an unchanged kind skips the
            // rebuild unless initialize is true.
            if (initialize)
            {
                bfrConnectDevKind = DeviceKindEnum.UNIDENTIFIED;
            }
            else
            {
                if (KindEnum.Equals(bfrConnectDevKind) == true)
                {
                    return;//直前の表示内容において、有効な値が存在しなかったため、コンボボックスの初期化を行わない。
                }
            }
            // The measurement type list is filled only while the previous kind is UNIDENTIFIED,
            // the same as the settings panel lists.
            if (bfrConnectDevKind.Equals(DeviceKindEnum.UNIDENTIFIED))
            {
                //適用回路プルダウンリストの編集
                this.CmbMeasurementParamsType.Items.Clear();
                this.CmbMeasurementParamsType.Items.Add(DeviceSettingInformation.TypeTStr(DeviceSettingInformation.TypeT.Type1p2));
                this.CmbMeasurementParamsType.Items.Add(DeviceSettingInformation.TypeTStr(DeviceSettingInformation.TypeT.Type3p3));
                this.CmbMeasurementParamsType.SelectedIndex = 0;
            }
            if (KindEnum.Equals(DeviceKindEnum.UNIDENTIFIED) || KindEnum.Equals(DeviceKindEnum.ZN_CTC11))
            {
                // ZN_DCC11 data is view only: the tab title drops "修正", the parameter fields are
                // hidden and the save button is hidden.
                this.TabCtlDataView.TabPages["TabPgDataView"].Text = "データ閲覧/修正";
                //「適用回路」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamsType.Visible = true;
                this.CmbMeasurementParamsType.Visible = true;
                //「電圧(V)」ラベルと入力フィールドの表示
                this.LblMeasurementParamsVoltage.Visible = true;
                this.TxtMeasurementParamsVoltage.Visible = true;
                this.TxtMeasurementParamsVoltage.Text = "";
                // Empty right-click menus on the editable fields, as on the settings tab.
                this.TxtMeasurementParamsVoltage.ContextMenu = new ContextMenu();
                //「力率」を表示する
                this.LblMeasurementParamsPF.Visible = true;
                this.TxtMeasurementParamsPF.Visible = true;
                this.TxtMeasurementParamsPF.Text = "";
                this.TxtMeasurementParamsPF.ContextMenu = new ContextMenu();
                //「周波数(Hz)」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamsFreq.Visible = true;
                this.LblMeasurementParamsFreqValue.Visible = true;
                // "--Hz" stands in until BtnFileOpen writes the frequency from the loaded file.
                this.LblMeasurementParamsFreqValue.Text = "--Hz";
                //「動作モード」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamatersMode.Visible = false;
                // The mode combo is hidden but still filled, because BtnFileOpen sets
                // SelectedIndex to the file's mode - 1 and its change handler decides which fields
                // are editable.
                this.CmbMeasurementParamsMode.Visible = false;
                this.CmbMeasurementParamsMode.Items.Clear();
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 0));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 1));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 2));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 3));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_CTC11, 4));
                this.CmbMeasurementParamsMode.SelectedIndex = 0;
                //「計測開始日時」を表示する。
                this.LblBeginDateTime.Location = new Point(48, 127);
                this.LblBeginDateTimeValue.Location = new Point(148, 127);
                this.LblBeginDateTimeValue.Text = DATETIME_NONE_STRING;
                //「計測終了日時」を表示する。
                this.LblEndDateTime.Location = new Point(48, 144);
                this.LblEndDateTimeValue.Location = new Point(148, 144);
                this.LblEndDateTimeValue.Text = DATETIME_NONE_STRING;
                //「データ数」を表示する。
                this.LblDataCountString.Location = new Point(48, 161);
                this.LblDataCount.Location = new Point(216, 161);
                this.LblDataCount.Text = DATACOUNT_NONE_STRING;
                //計測データの保存機能を有効にする。
                this.BntSaveToFile.Visible = true;
                //計測データのレポート機能の配置
                this.BntImageFileToFile.Location = new Point(this.BntSaveToFile.Location.X, this.GrpBxMeasurementParamaters.Location.Y + this.GrpBxMeasurementParamaters.Size.Height + 19);
                this.BntImageFileToFile.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            }
            else if (KindEnum.Equals(DeviceKindEnum.ZN_DCC11))
            {
                // Tab title without the edit part, matching the hidden editing controls.
                this.TabCtlDataView.TabPages["TabPgDataView"].Text = "データ閲覧";
                //「適用回路」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamsType.Visible = false;
                this.CmbMeasurementParamsType.Visible = false;
                //「電圧(V)」ラベルと入力フィールドの表示
                this.LblMeasurementParamsVoltage.Visible = false;
                this.TxtMeasurementParamsVoltage.Visible = false;
                this.TxtMeasurementParamsVoltage.Text = "";
                //「力率」を表示する
                this.LblMeasurementParamsPF.Visible = false;
                this.TxtMeasurementParamsPF.Visible = false;
                this.TxtMeasurementParamsPF.Text = "";
                //「周波数(Hz)」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamsFreq.Visible = false;
                this.LblMeasurementParamsFreqValue.Visible = false;
                this.LblMeasurementParamsFreqValue.Text = "--Hz";
                //「動作モード」ラベルとプルダウンリストの表示制御
                this.LblMeasurementParamatersMode.Visible = false;
                this.CmbMeasurementParamsMode.Visible = false;
                this.CmbMeasurementParamsMode.Items.Clear();
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 0));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 1));
                this.CmbMeasurementParamsMode.Items.Add(DEVICE_SETTING_MODE(DeviceKindEnum.ZN_DCC11, 2));
                this.CmbMeasurementParamsMode.SelectedIndex = 0;
                //「計測開始日時」を表示する。
                this.LblBeginDateTime.Location = new Point(48, 27);
                this.LblBeginDateTimeValue.Location = new Point(148, 27);
                this.LblBeginDateTimeValue.Text = DATETIME_NONE_STRING;
                //「計測終了日時」を表示する。
                this.LblEndDateTime.Location = new Point(48, 44);
                this.LblEndDateTimeValue.Location = new Point(148, 44);
                this.LblEndDateTimeValue.Text = DATETIME_NONE_STRING;
                //「データ数」を表示する。
                this.LblDataCountString.Location = new Point(48, 66);
                this.LblDataCount.Location = new Point(215, 67);
                this.LblDataCount.Text = DATACOUNT_NONE_STRING;
                //計測データの保存機能を無効にする。
                this.BntSaveToFile.Visible = false;
                //計測データのレポート機能の配置
                this.BntImageFileToFile.Location = new Point(this.BtnFileOpen.Location.X + 87, this.BtnFileOpen.Location.Y);
                this.BntImageFileToFile.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            }
        }

        /// <summary>
        /// The panels and chart are first built for UNIDENTIFIED, so the window is usable even when
        /// no device is found.
        /// </summary>
        private void SimpleErectricPowerChecker_Load(object sender, EventArgs e)
        {
            //初期表示
            DispChangeDeviceSetting(CLUCommand.DeviceKindEnum.UNIDENTIFIED, true);
            DispChangeDeviceData(CLUCommand.DeviceKindEnum.UNIDENTIFIED, true);
            InitChart();

            //初回接続デバイスの検索
            string deviceName = SearchDevice(Properties.Settings.Default.DeviceName);
            // SearchDevice returns "" when no device caption matches Settings.Default.DeviceName;
            // the window then starts minimized and waits for WndProc to see a port arrive.
            if (deviceName.Length > 0 )
            {
                try
                {
                    // DeviceConnect sets CLUDeviceInfo.DeviceKind. The panel calls that follow
                    // depend on it, so the order cannot change.
                    DeviceConnect(deviceName);
                    // Called with null arguments only to show the window and hide the tray icon.
                    c_OpenToolStripMenuItem_Click(null, null);
                    DispChangeDeviceSetting(CLUDeviceInfo.DeviceKind, false);
                    DispChangeDeviceData(CLUDeviceInfo.DeviceKind, false);
                    // The previous kind is recorded only after both panel methods have compared
                    // against it.
                    if (!(bfrConnectDevKind.Equals(CLUDeviceInfo.DeviceKind)))
                    {
                        bfrConnectDevKind = CLUDeviceInfo.DeviceKind;
                    }
                    // Rebuilds the chart after DeviceKind is known, so the axis titles match the
                    // connected device.
                    InitChart();
                }
                catch (Exception ex)
                {
                    TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
                    // Any failure during connect shows the power-off message and leaves the window
                    // minimized to the tray.
                    MessageBox.Show(MSG_ERR_POWEROFF);
                    this.WindowState = FormWindowState.Minimized;
                }
            }
            else
            {
                this.WindowState = FormWindowState.Minimized;
            }
            //定周期のタイマー起動のプロパティを設定する。
            mPeriodicTimer = new System.Timers.Timer();
            // One-second poll. With AutoReset false the timer fires once; PriodicTimer_Tick stops
            // it and restarts it at the end, so two ticks never overlap.
            this.mPeriodicTimer.Interval = 1000;
            this.mPeriodicTimer.AutoReset = false;
            // Setting Enabled to true already starts the timer; the Start call below has no
            // further effect.
            this.mPeriodicTimer.Enabled = true;
            //定周期のタイマー起動のプロパティを設定する。
            this.mPeriodicTimer.Elapsed += new ElapsedEventHandler(this.PriodicTimer_Tick);
            this.mPeriodicTimer.Start();
        }

        /// <summary>
        /// Runs after Load. When Load minimized the window, it is hidden so only the tray icon
        /// stays.
        /// </summary>
        private void SimpleErectricPowerChecker_Shown(object sender, EventArgs e)
        {
            //アイコンが最小化起動されている場合にはタスクバーにアイコンを表示しない
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
            }
        }

        /// <summary>
        ///「終了(X)」メニューをクリックしたときに発生するイベントハンドラ
        /// Clamp Logger Utilityを終了させる。
        /// </summary>
        private void c_CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through SimpleErectricPowerChecker_FormClosing, which asks for confirmation and
            // disconnects.
            this.Close();
        }

        /// <summary>
        ///Clamp Logger Utilityの終了時に発生するイベントハンドラ
        /// コネクションの切断処理を行う。
        /// </summary>
        private void SimpleErectricPowerChecker_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //Logoff、Shutdown、起動中のアプリケーションの強制終了時には終了処理を行う。
            if (e.CloseReason == CloseReason.WindowsShutDown || 
                e.CloseReason == CloseReason.TaskManagerClosing ||
                e.CloseReason == CloseReason.None)
            {
                // No confirmation and no device disconnect for shutdown, Task Manager or an
                // unspecified reason.
                return;
            }

            //「確認はい」が入力された場合には、Clamp Logger Utilityを終了させる。
            //「確認いいえ」が入力された場合には、ウインドウを閉じない。
            if (MessageBox.Show("Clamp Logger Utilityを終了しますか？", "終了確認",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The device is returned to wait mode and disconnected only after the user
                // confirms.
                DeviceDisConnect();
            }
            else
            {
                // Cancelling keeps the window open and the connection alive.
                e.Cancel = true;
            }
        }

        /// <summary>
        ///Clamp Logger Utilityの最小化起動を行ったときに発生するイベントハンドラ
        /// タスクバーに表示ている情報を消去して、通知領域にアイテムを表示する。
        /// </summary>
        private void SimpleErectricPowerChecker_Resize(object sender, System.EventArgs e)
        {
            //最小化されたときは、タスクバーからアイコンを消す
            if (this.WindowState == FormWindowState.Minimized)
            {
                // A minimized window is hidden from the taskbar and reached through the tray icon.
                // WndProc also calls this directly after a device is removed.
                this.Visible = false;
                this.IconCLUManager.Visible = true;
            }
        }

        /// <summary>
        /// Double-clicking the tray icon goes through the same restore path as the tray menu's open
        /// item.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e )
        {
            c_OpenToolStripMenuItem_Click( sender, e );
        }

        /// <summary>
        ///「開く(O)」メニューをクリックしたときに発生するイベントハンドラ
        /// 通知領域に表示しているアイテムを消して、タスクバーのアイコン情報を表示する。
        /// </summary>
        private void c_OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hides the tray icon and shows the form, restoring it to Normal if it was minimized.
            this.IconCLUManager.Visible = false;
            this.Visible = true;
            if (this.WindowState == FormWindowState.Minimized )
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        ///電圧の入力エラーチェック
        /// </summary>
        private void txtVoltage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, '.' and backspace (code 8), and drops every other key. Strings such
            // as "1..2" still pass this filter and are rejected by double.Parse in the Leave
            // handler.
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if ((e.KeyChar != '.') && (e.KeyChar != 8))
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        ///力率の入力エラーチェック
        /// </summary>
        private void txtPF_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the voltage field; the 0.01–1.00 range is checked on Leave.
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if ((e.KeyChar != '.') && (e.KeyChar != 8))
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// ローカットの入力エラーチェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TxtDeviceSettingLowCut_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter; the 0.1–19.9 range is checked on Leave.
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if ((e.KeyChar != '.') && (e.KeyChar != 8))
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        ///「機器の設定」タブ内の"電圧(V)"のLeaveイベント
        /// </summary>
        private void TxtDeviceSettingVoltage_Leave(object sender, EventArgs e)
        {
            // The upper limit depends on the connected kind: for ZN_CTC11 the accepted range is
            // 1.0–6500.0, for ZN_DCC11 1.0–500.0.
            double VoltageMaxValue = DEVICE_VOLT_MAX(CLUDeviceInfo.DeviceKind);
            // An empty field shows the range and puts focus back, so the user cannot leave the
            // field blank.
            if (((TextBox)sender).Text.Length == 0 )
            {
                MessageBox.Show("値が入力されていません。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
                return;
            }
            try
            {
                // Both bounds are inclusive: with ZN_DCC11, "500" is accepted and "500.1" is
                // rejected.
                if (VOLTAGE_MIN_VALUE > double.Parse(((TextBox)sender).Text) ||
                   double.Parse(((TextBox)sender).Text) > VoltageMaxValue)
                {
                    MessageBox.Show("入力した値が不正です。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
            }
            catch
            {                
                // Reached when double.Parse throws, for example on "1..2"; focus returns just as
                // for an out-of-range value.
                MessageBox.Show("入力した値が不正です。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
            }
        }

        /// <summary>
        ///「機器の設定」タブ内の"力率"のLeaveイベント
        /// </summary>
        private void TxtDeviceSettingPF_Leave(object sender, EventArgs e)
        {
            // Same pattern as the voltage check, with the fixed range 0.01–1.00; MaxLength 4 also
            // caps the text at entries like "0.85".
            if (((TextBox)sender).Text.Length == 0)
            {
                MessageBox.Show("入力した値が不正です。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
                return;
            }
            try
            {
                // Inclusive bounds: "1.00" and "0.01" pass, while "0" and "1.5" fail.
                if (PF_MIN_VALUE > double.Parse(((TextBox)sender).Text) ||
                   double.Parse(((TextBox)sender).Text) > PF_MAX_VALUE)
                {
                    MessageBox.Show("入力した値が不正です。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
            }
            catch 
            {
                MessageBox.Show("入力した値が不正です。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
            }
        }

        /// <summary>
        ///「機器の設定」タブ内の"ローカット(%)"のLeaveイベント
        /// </summary>
        private void TxtDeviceSettingLowCut_Leave(object sender, EventArgs e)
        {
            // Same pattern with the fixed range 0.1–19.9 percent.
            if (((TextBox)sender).Text.Length == 0)
            {
                MessageBox.Show("入力した値が不正です。\n有効範囲：" + LOWCUT_MIN_VALUE.ToString("F1") + "～" + LOWCUT_MAX_VALUE.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
                return;
            }
            try
            {
                // Inclusive bounds: "19.9" passes, "20" fails.
                if (LOWCUT_MIN_VALUE > double.Parse(((TextBox)sender).Text) ||
                   double.Parse(((TextBox)sender).Text) > LOWCUT_MAX_VALUE)
                {
                    MessageBox.Show("入力した値が不正です。\n有効範囲：" + LOWCUT_MIN_VALUE.ToString("F1") + "～" + LOWCUT_MAX_VALUE.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
            }
            catch
            {
                MessageBox.Show("入力した値が不正です。\n有効範囲：" + LOWCUT_MIN_VALUE.ToString("F1") + "～" + LOWCUT_MAX_VALUE.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Focus();
            }
        }

        /// <summary>
        /// 機器日時の表示を更新する。
        /// </summary>
        private void PriodicTimer_Tick(object source, System.Timers.ElapsedEventArgs e)
        {
            // 前の起動が終っていなかったらタイマーを停止する
            // （フラグを使うよりスマートでロックもかからない）
            mPeriodicTimer.Stop();
            //日時・電池残量を取得して及び画面表示を更新する。
            try
            {
                // 機器日時と現在日時の表示処理
                DateTime DeviceDateTime = CLUCommandIF.Instance.GetDateTimeCommand();
                // Elapsed runs on a thread-pool thread, so every control update goes through
                // Invoke to the UI thread. Invoke blocks until the update is done.
                this.Invoke((MethodInvoker)(() =>
                    {
                        // The device clock is flagged red when it differs from the PC clock by
                        // more than 2 s either way; a 3 s gap is red, a 2 s gap stays gray.
                        if (Math.Abs(DateTime.Now.Subtract(DeviceDateTime).TotalSeconds) > 2)
                        {
                            this.TxtDateTime.BackColor = Color.Red;
                        }
                        else
                        {
                            // The normal background is gray (192, 192, 192), the same value
                            // ResetDisplay restores.
                            this.TxtDateTime.BackColor = Color.FromArgb(0xff, 192, 192, 192);
                        }
                        this.TxtDateTime.Text = DeviceDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                    }));
            }
            catch (Exception ex)
            {
                try
                {
                    // When the clock read fails, both the clock and battery fields show
                    // placeholders. Invoke can throw while the form is closing or disposed, so
                    // that exception is swallowed and the error is still logged.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.TxtDateTime.Text = DATETIME_NONE_STRING;
                        this.TxtBatteryRemainder.Text = BATTERY_NONE_STRING;
                    }));
                }
                catch
                {
                } // 無視する。
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
            //電池残量の表示処理
            try
            {
                // An empty battery string leaves the previous text in place; only an exception
                // switches to BATTERY_NONE_STRING.
                String BatteryRemainder = CLUCommandIF.Instance.GetBatteryCommand();
                if (BatteryRemainder != "")
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.TxtBatteryRemainder.Text = BatteryRemainder;
                    }));
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Same swallowed Invoke as above, so the finally block below still restarts
                    // the timer.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.TxtBatteryRemainder.Text = BATTERY_NONE_STRING;
                    }));
                }
                catch
                {
                } // 無視する。
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
            finally
            {
                //定周期のタイマー起動を行う。
                this.mPeriodicTimer.Start();
            }
        }

        /// <summary>
        /// 機器日時を同期ボタンを押したときに日時設定する。
        /// </summary>
        private void BtnSetDateTime_Click(object sender, EventArgs e)
        {
            // Sends the PC's local time at the moment of the click; a failure is reported and
            // logged.
            try
            {
                //コンピュータの日時を設定する。
                CLUCommandIF.Instance.SetDateTimeCommand(DateTime.Now);
            }
            catch (Exception ex)
            {
                MessageBox.Show("日時の同期に失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// 記録データのリストビューをすべてを選択状態に変更する。
        /// </summary>
        private void BtnDataAllSelect_Click(object sender, EventArgs e)
        {
            // Each Checked change raises LstDeviceData_ItemChecked, which clears the check again
            // on placeholder rows, so "select all" leaves empty blocks unchecked.
            foreach (ListViewItem item in LstDeviceData.Items)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// 記録データのリストビューをすべてを未選択状態に変更する。
        /// </summary>
        private void BtnDataAllReject_Click(object sender, EventArgs e)
        {
            // Unchecks every row, placeholder rows included.
            foreach (ListViewItem item in LstDeviceData.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// 記録全消去ボタンで記録を消去する
        /// </summary>
        private void BtmClearDeviceData_Click(object sender, EventArgs e)
        {
            //「記録全消去」ボタンを押下すると、「記録全消去確認」のダイアログボックスが表示される。
            //「はい(Y)」：ボタンを押下すると記録の消去が実施される。
            if (MessageBox.Show("記録全消去します。よろしいですか？", "記録全消去確認",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes )
            {
                // Anything but Yes leaves the device records untouched.
                return;
            }

            //記録消去処理のために通信のタイムアウト時間を変更する。
            WaitDialog messageWindow = new WaitDialog();
            try
            {
                // Clearing takes longer than a normal command, so the timeout is raised to
                // Settings.Default.DataClearTimeout for this one call.
                CLUCommandIF.Instance.SetTimeout(Settings.Default.DataClearTimeout);
                messageWindow.StartPosition = FormStartPosition.Manual;
                // Centers the dialog on the form: a 571 px wide form and a 300 px wide dialog give
                // Left = form Left + 135.
                messageWindow.Left = this.Left + (this.Width - messageWindow.Width) / 2;
                messageWindow.Top = this.Top + (this.Height - messageWindow.Height) / 2;
                messageWindow.SuspendLayout();
                messageWindow.Show();
                // Refresh paints the dialog now, because the clear command that follows blocks the
                // UI thread.
                messageWindow.Refresh();

                //記録消去の機器制御を行う。
                CLUCommandIF.Instance.ClearCLUData();
                
                //起動中のアプリケーションの記録一覧を削除する。
                LstDeviceData.Items.Clear();
            }
            catch (Exception ex)
            {
                // The list is cleared only when the clear command succeeded; on failure it keeps
                // the old rows.
                MessageBox.Show("記録全消去に失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
            finally
            {
                //通信のタイムアウト時間を変更の回復を行う。
                CLUCommandIF.Instance.SetTimeout(CLUCommandIF.SerialSettingsCompoway.Timeout);
                // The finally block puts back the normal Compoway timeout and closes the dialog
                // whether or not the clear succeeded.
                messageWindow.ResumeLayout();
                messageWindow.Dispose();
            }
        }

        /// <summary>
        ///「記録データ」タブ内の"データ取込み"ボタンをクリックしたときに発生する
        ///機器内のバイナリデータを取得する。
        /// </summary>
        private void BtnSaveDeviceData_Click(object sender, EventArgs e)
        {
            try
            {
                //チェックの入ったリストを確認
                int selectedListCount = 0;
                // Counts the checked rows; none means there is nothing to save and no dialog is
                // shown.
                foreach (ListViewItem item in LstDeviceData.Items)
                {
                    if( item.Checked )
                    {
                        selectedListCount++;
                    }
                }
                if( selectedListCount == 0 )
                {
                    MessageBox.Show("保存するデータが存在しません。");
                    return;
                }
 
                //選択した記録データの読込み中を再現するプログレスバーの値を設定する。
                PrBarDispData.Minimum = 0;
                // The bar covers all rows, checked or not, because the loop below advances it once
                // per row.
                PrBarDispData.Maximum = LstDeviceData.Items.Count;

                //フォルダブラウザダイアログを表示する
                string currentDir = Directory.GetCurrentDirectory();
                // The folder dialog starts at the Desktop root with "C:" preselected and lets the
                // user create a folder.
                FolderBrowserDialog fbDlg = new FolderBrowserDialog();
                fbDlg.Description = "フォルダを指定してください。";
                fbDlg.RootFolder = Environment.SpecialFolder.Desktop;
                fbDlg.SelectedPath = "C:";
                fbDlg.ShowNewFolderButton = true;
                if( fbDlg.ShowDialog(this) != DialogResult.OK )
                {
                    return;
                }
                // Puts back the working directory that was saved before the dialog.
                Directory.SetCurrentDirectory(currentDir);

                //機器から選択した記録データを取り込むための変数
                CLUData tmpData = null;
                string fileName = String.Empty;
                string fullName = String.Empty;
                //機器から取り込んだ記録データをCSVファイルに保存する。
                for (int i = 0; i < LstDeviceData.Items.Count; i++)
                {
                    //一覧の前にチェック欄があるものが対象
                    if(LstDeviceData.Items[i].Checked)
                    {
                        // Row i is block i on the device, because DeviceConnect adds exactly one
                        // row per header in header order.
                        tmpData = CLUCommandIF.Instance.GetCLUData(i);
                        // Builds "<device>_<serial>_<start as yyyyMMddHHmmss>_<block>.csv", with
                        // the block number 1-based and three digits, so row 0 gives "001".
                        // Characters not allowed in file names in the device name become '_', so
                        // "A/B" gives "A_B".
                        fileName = chgNotUseFileNameChr(TxtDeviceName.Text) +"_" + TxtSerialNo.Text + "_" + tmpData.Header.StartDateTime.ToString("yyyyMMddHHmmss") + "_" + (i+1).ToString("000") + ".csv";
                        fullName = Path.Combine(fbDlg.SelectedPath, fileName);
                        // An existing file is overwritten only after a Yes; No skips that block
                        // but the loop continues.
                        if( File.Exists(fullName) )
                        {
                            if (MessageBox.Show("すでに '" + fileName + "' ファイルが存在しますが上書きしますか？", "上書き確認",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                tmpData.WriteFile(TxtSerialNo.Text, fullName);
                            }
                        }
                        else
                        {
                            tmpData.WriteFile(TxtSerialNo.Text, fullName);
                        }
                    }
                    //処理が終わるたびにProgressBarをカウントアップ
                    PrBarDispData.Value = (i + 1);
                    // The loop runs on the UI thread, so Refresh is needed for the progress bar to
                    // repaint between blocks.
                    this.Refresh();
                }
                // Items.Count is at least 1 here because a checked row was found earlier, so the
                // success message is the one shown.
                if( LstDeviceData.Items.Count > 0 )
                {
                    MessageBox.Show("「" + fbDlg.SelectedPath + "」にファイル保存されました。");
                }
                else
                {
                    MessageBox.Show("保存するデータが存在しません。");
                }
                // The bar is reset to 0 after a successful run.
                PrBarDispData.Value = 0;
                this.Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show("データ取り込みに失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// 「機器の設定」タブ内の"設定読み出し"ボタンの押下でデバイスの設定値を表示する。
        /// </summary>
        private void BtmDownload_Click(object sender, EventArgs e)
        {
            DownloadDeviceSetting();
        }

        /// <summary>
        /// 「機器の設定」タブ内の"設定読み出し"ボタンの押下でデバイスの設定値を表示する。（キャプチャ用にメソッド化）
        /// </summary>
        private void DownloadDeviceSetting()
        {
            try
            {
                // A null result leaves every control as it is and keeps the upload button state
                // unchanged.
                DeviceSettingInformation DevInfo = CLUCommandIF.Instance.GetDeviceSettingInformationCommand();
                if (DevInfo == null)
                {
                    return;
                }
                //「機器の設定」タブに表示を更新する。
                CmbDeviceSettingMode.SelectedIndex = DevInfo.Mode - 1;
                // The enum values are used directly as combo indices, matching the add order in
                // DispChangeDeviceSetting.
                CmbDeviceSettingType.SelectedIndex = (int)(DevInfo.Type);
                TxtDeviceSettingVoltage.Text = DevInfo.Voltage.ToString("F1");
                CmbDeviceSettingFreq.SelectedIndex = (int)(DevInfo.Freq);
                TxtDeviceSettingPF.Text = DevInfo.PF.ToString("F2");
                // The interval list differs by kind (ZN_DCC11 has 500 ms first), so the device
                // value is turned into an index through IntervalTToIndex using the device kind.
                CmbDeviceSettingInterval.SelectedIndex = DeviceSettingInformation.IntervalTToIndex(CLUDeviceInfo.DeviceKind, DevInfo.Interval);
                TxtDeviceSettingLowCut.Text = DevInfo.LowCut.ToString("F1");
                // Memory enum value used as index: 0 is "Stop", 1 is "Ring".
                CmbDeviceSettingMemory.SelectedIndex = (int)(DevInfo.Memory);
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    // The zero-adjustment value is read only for ZN_DCC11, the only kind whose
                    // panel shows it.
                    float ZeroAdjSettings = CLUCommandIF.Instance.GetZeroAdjSettings();
                    TxtDeviceSettingZeroAdj.Text = ZeroAdjSettings.ToString();
                }
                // Upload is enabled only after a successful read and disabled after a failed one,
                // so settings are written only after they have been read.
                BtnSettingsUpload.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("設定読み出しに失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
                BtnSettingsUpload.Enabled = false;
            }
        }

        /// <summary>
        /// 「機器の設定」タブ内の"設定変更反映"ボタンの押下でボタンのイベント
        /// </summary>
        private void BtmUpload_Click(object sender, EventArgs e)
        {
            // The user-setting entry is the last mode item: index 4 for UNIDENTIFIED/ZN_CTC11 and index
            // 2 for ZN_DCC11, matching the lists built by DEVICE_SETTING_MODE. Only that entry
            // sends the individual circuit fields. Every other mode sends its mode number (index +
            // 1) with interval, low cut and memory.
            int UserSetIndex = 4;
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                UserSetIndex = 2;
            }
            try
            {
                // Any double.Parse failure on the text fields throws into the catch below and
                // nothing is sent.
                if (CmbDeviceSettingMode.SelectedIndex == UserSetIndex)
                {
                    //設定データを取得する。
                    CLUCommandIF.Instance.SetDeviceSettingInformationCommand(new DeviceSettingInformation(
                                (DeviceSettingInformation.TypeT)(CmbDeviceSettingType.SelectedIndex),
                                double.Parse(TxtDeviceSettingVoltage.Text),
                                (DeviceSettingInformation.FreqT)(CmbDeviceSettingFreq.SelectedIndex),
                                double.Parse(TxtDeviceSettingPF.Text),
                                DeviceSettingInformation.IndexToIntervalT(CLUDeviceInfo.DeviceKind, CmbDeviceSettingInterval.SelectedIndex),
                                double.Parse(TxtDeviceSettingLowCut.Text),
                                (DeviceSettingInformation.MemoryT)(CmbDeviceSettingMemory.SelectedIndex)));
                }
                else
                {
                    //設定データを取得する。
                    CLUCommandIF.Instance.SetDeviceSettingInformationCommand(new DeviceSettingInformation(
                                CmbDeviceSettingMode.SelectedIndex + 1,
                                DeviceSettingInformation.IndexToIntervalT(CLUDeviceInfo.DeviceKind, CmbDeviceSettingInterval.SelectedIndex),
                                double.Parse(TxtDeviceSettingLowCut.Text),
                                (DeviceSettingInformation.MemoryT)(CmbDeviceSettingMemory.SelectedIndex)));
                }
                // Shown only when SetDeviceSettingInformationCommand returned without throwing.
                MessageBox.Show("機器の設定値を変更しました。");
            }
            catch (Exception ex)
            {
                MessageBox.Show("設定変更反映に失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// 「データ閲覧/修正」タブ内の"開く"ボタンの押下で発生するイベント
        /// ファイル参照ダイアログを開く
        /// </summary>
        private void BtnFileOpen_Click(object sender, EventArgs e)
        {
            try
            {
                String strFilterString = @"データ ファイル|*.csv";
                // Only the label in the filter changes with the kind ("CTC " or "DCC "); both
                // filters match *.csv.
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    strFilterString = "CTC " + strFilterString;
                }
                else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    strFilterString = "DCC " + strFilterString;
                }
                // The working directory is saved and restored around the dialog, as in the other
                // file dialogs here.
                string currentDir = Directory.GetCurrentDirectory();
                openFileDialog1.FileName = "";
                openFileDialog1.InitialDirectory = @"";
                openFileDialog1.Filter = strFilterString;
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                Directory.SetCurrentDirectory(currentDir);
                //選択したファイルから取得したバイナリデータを表示する
                mData = new CLUData(openFileDialog1.FileName);
                // Setting the mode index fires CmbMeasurementParamsMode_SelectedIndexChanged. That
                // handler writes the mode back into mData, refills the fields and draws the chart,
                // so mData must be assigned first.
                CmbMeasurementParamsMode.SelectedIndex = mData.Header.DeviceSetting.Mode - 1;
                // Setting the type index fires CmbMeasurementParamsType_SelectedIndexChanged,
                // which redraws only when the index differs from the last one drawn.
                CmbMeasurementParamsType.SelectedIndex = (int)(mData.Header.DeviceSetting.Type);
                TxtMeasurementParamsVoltage.Text = mData.Header.DeviceSetting.Voltage.ToString("F1");
                TxtMeasurementParamsPF.Text = mData.Header.DeviceSetting.PF.ToString("F2");
                LblMeasurementParamsFreqValue.Text = DeviceSettingInformation.FreqTStr(mData.Header.DeviceSetting.Freq) + "Hz";
                LblBeginDateTimeValue.Text = mData.Header.StartDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                LblEndDateTimeValue.Text = mData.Header.EndDateTime.ToString("yyyy/MM/dd HH:mm:ss");
                LblDataCount.Text = mData.Header.DataCount.ToString();
                // Draws once more with all header values in place. DrawChart calls
                // InitChart(true), which leaves the buttons below as they are.
                DrawChart(mData.Header, mData);

                //保存とレポートのボタンを活性化する。
                this.BntSaveToFile.Enabled = true;
                this.BntPrintToFile.Enabled = true;
                this.BntImageFileToFile.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("データファイル読み込みに失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// 「データ閲覧/修正」タブ内の"保存"ボタンの押下で発生するイベント
        /// ファイル指定ダイアログを出し、計測データの変更を保存する。
        /// </summary>
        private void BntSaveToFile_Click(object sender, EventArgs e)
        {
            try
            {
                String strFilterString = @"データ ファイル|*.csv";
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    strFilterString = "CTC " + strFilterString;
                }
                else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    strFilterString = "DCC " + strFilterString;
                }
                string currentDir = Directory.GetCurrentDirectory();
                saveFileDialog1.FileName = "";
                saveFileDialog1.InitialDirectory = @"";
                saveFileDialog1.Filter = strFilterString;
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                Directory.SetCurrentDirectory(currentDir);
                // Writes mData with the edits made through the measurement fields and combos,
                // using the single-argument WriteFile overload.
                mData.WriteFile(saveFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("データファイル書き込みに失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary >
        ///チャートで右クリック時のイベント制御用
        ///</summary> 
        private void ChtDeviceData_MouseClick(object sender, MouseEventArgs e)
        {
            //右クリック以外は制御しない。
            if (e.Button != MouseButtons.Right)
            {
                // Only a right click inside a chart element resets the zoom; left clicks are left
                // to the chart cursor selection.
                return;
            }

            //クリックオブジェクトの取得
            HitTestResult result = null;
            try
            {
                result = ((Chart)sender).HitTest(e.X, e.Y);
                // A hit test outside any chart element gives no object, and the zoom is kept.
                if (result == null || result.Object == null)
                {
                    return;
                }

                //計測した全データを表示する。
                ChtDeviceData.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary >
        ///コンボボックスの選択の変更を知らせるイベント
        ///</summary> 
        private void CmbMeasurementParamsMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            //ユーザ設定にだけ有効
            int iUserSetIndex = 4;
            // The user-setting index is 4 for UNIDENTIFIED/ZN_CTC11 and 2 for ZN_DCC11, as in
            // BtmUpload.
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                iUserSetIndex = 2;
            }
            try
            {
                // Type, voltage and PF can be edited only while the user-setting entry is
                // selected.
                this.CmbMeasurementParamsType.Enabled = (CmbMeasurementParamsMode.SelectedIndex == iUserSetIndex );
                this.TxtMeasurementParamsVoltage.Enabled = (CmbMeasurementParamsMode.SelectedIndex == iUserSetIndex );
                this.TxtMeasurementParamsPF.Enabled = (CmbMeasurementParamsMode.SelectedIndex == iUserSetIndex );
                // Without a loaded file only the enabled state changes; nothing is written and no
                // chart is drawn.
                if (mData == null)
                {
                    return;
                }
                // The combo index is 0-based and the stored mode 1-based: index 4 stores mode 5.
                mData.Header.DeviceSetting.Mode = CmbMeasurementParamsMode.SelectedIndex + 1;
                // Mode 5 is the user-setting mode number of the UNIDENTIFIED/ZN_CTC11 list; for
                // any other mode number the fields are refilled from the header values.
                if (mData.Header.DeviceSetting.Mode != 5)
                {
                    CmbMeasurementParamsType.SelectedIndex = (int)(mData.Header.DeviceSetting.Type);
                    TxtMeasurementParamsVoltage.Text = mData.Header.DeviceSetting.Voltage.ToString("F1");
                    TxtMeasurementParamsPF.Text = mData.Header.DeviceSetting.PF.ToString("F2");
                }
                // Redraws on every mode change, whichever mode was picked.
                DrawChart(mData.Header, mData);
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary >
        ///コンボボックスの選択の変更を知らせるイベント
        ///</summary> 
        private void CmbDeviceSettingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            //ユーザ設定にだけ有効
            int iUserSetIndex = 4;
            // Same user-setting index as the measurement mode handler: 4, or 2 for ZN_DCC11.
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                iUserSetIndex = 2;
            }
            try
            {
                // Circuit type, voltage, frequency and PF can be edited only in the user-setting
                // entry.
                this.CmbDeviceSettingType.Enabled = (CmbDeviceSettingMode.SelectedIndex == iUserSetIndex );
                this.TxtDeviceSettingVoltage.Enabled = (CmbDeviceSettingMode.SelectedIndex == iUserSetIndex );
                this.CmbDeviceSettingFreq.Enabled = (CmbDeviceSettingMode.SelectedIndex == iUserSetIndex );
                this.TxtDeviceSettingPF.Enabled = (CmbDeviceSettingMode.SelectedIndex == iUserSetIndex );
                // With both lists empty there is nothing to preset, and setting SelectedIndex 0 on
                // an empty ComboBox would throw.
                if (CmbDeviceSettingType.Items.Count == 0 && CmbDeviceSettingFreq.Items.Count == 0)
                {
                    return;
                }

                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    //動作モードの設定によってパラメータを設定する
                    switch (CmbDeviceSettingMode.SelectedIndex + 1)
                    {
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode1:
                            // The presets follow the mode labels: Type index 0 is Type1p2 and 1 is
                            // Type3p3, and Freq index 0 is 50 Hz and 1 is 60 Hz, matching the order
                            // the items were added.
                            this.CmbDeviceSettingType.SelectedIndex = 0;
                            this.TxtDeviceSettingVoltage.Text = "100.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 0;
                            this.TxtDeviceSettingPF.Text = "0.80";
                            break;
                        // Mode2 preset: Type3p3, 220.0 V, 50 Hz, PF 0.80, matching "2:
                        // 3p3、220V、50Hz、PF=0.8".
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode2:
                            this.CmbDeviceSettingType.SelectedIndex = 1;
                            this.TxtDeviceSettingVoltage.Text = "220.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 0;
                            this.TxtDeviceSettingPF.Text = "0.80";
                            break;
                        // Mode3 is Mode1 with 60 Hz; Mode4 below is Mode2 with 60 Hz.
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode3:
                            this.CmbDeviceSettingType.SelectedIndex = 0;
                            this.TxtDeviceSettingVoltage.Text = "100.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 1;
                            this.TxtDeviceSettingPF.Text = "0.80";
                            break;
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode4:
                            this.CmbDeviceSettingType.SelectedIndex = 1;
                            this.TxtDeviceSettingVoltage.Text = "220.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 1;
                            this.TxtDeviceSettingPF.Text = "0.80";
                            break;
                        // The user-setting mode keeps whatever values the fields hold.
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode5:
                        default:
                            break;
                    }
                }
                else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    //動作モードの設定によってパラメータを設定する
                    switch (CmbDeviceSettingMode.SelectedIndex + 1)
                    {
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode1:
                            // The type, frequency and PF controls are hidden for ZN_DCC11 but
                            // still receive preset values. The voltages 12.0 and 24.0 match the
                            // "12V" and "24V" entries.
                            this.CmbDeviceSettingType.SelectedIndex = 0;
                            this.TxtDeviceSettingVoltage.Text = "12.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 0;
                            this.TxtDeviceSettingPF.Text = "1.00";
                            break;
                        case (int)DeviceSettingInformation.DeviceSettingModeT.Mode2:
                            this.CmbDeviceSettingType.SelectedIndex = 1;
                            this.TxtDeviceSettingVoltage.Text = "24.0";
                            this.CmbDeviceSettingFreq.SelectedIndex = 0;
                            this.TxtDeviceSettingPF.Text = "1.00";
                            break;
                        // Mode 3, the ZN_DCC11 user-setting entry, keeps the current field values.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// Last circuit-type index that was drawn. It starts at 0, so a first change to index 0
        /// does not redraw.
        /// </summary>
        private int mIdxCmbMeasurementParamsType;

        /// <summary >
        ///コンボボックスの選択の変更を知らせるイベント
        ///</summary> 
        private void CmbMeasurementParamsType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (mData == null)
                {
                    return;
                }
                // The header is updated before the comparison, so it always holds the selected
                // type even when no redraw follows.
                mData.Header.DeviceSetting.Type = (DeviceSettingInformation.TypeT)(CmbMeasurementParamsType.SelectedIndex);

                //直前に表示しているインデックスが変更したインデックスと一緒の場合はチャート表示を行わない。
                if (mIdxCmbMeasurementParamsType.Equals(CmbMeasurementParamsType.SelectedIndex))
                {
                    return;
                }
                //直近のインデックスに選択されているインデックスを設定する。
                mIdxCmbMeasurementParamsType = CmbMeasurementParamsType.SelectedIndex;
                DrawChart(mData.Header, mData);
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// Leaveイベント
        /// </summary>
        private void TxtMeasurementParamsVoltage_Leave(object sender, EventArgs e)
        {
            // Same device-dependent range as the settings tab, but checks run only while a file is
            // loaded.
            double VoltageMaxValue = DEVICE_VOLT_MAX(CLUDeviceInfo.DeviceKind);
            try
            {
                // Without a loaded file nothing is checked, so leaving the field blank is allowed.
                if (mData == null)
                {
                    return;
                }
                if (((TextBox)sender).Text.Length == 0)
                {
                    MessageBox.Show("値が入力されていません。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
                try
                {
                    if (VOLTAGE_MIN_VALUE > double.Parse(((TextBox)sender).Text) ||
                       double.Parse(((TextBox)sender).Text) > VoltageMaxValue)
                    {
                        MessageBox.Show("入力した値が不正です。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ((TextBox)sender).Focus();
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("入力した値が不正です。\n有効範囲：" + VOLTAGE_MIN_VALUE.ToString("F1") + "～" + VoltageMaxValue.ToString("F1"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
                // Stored into the header before the redraw check, so the header has the value even
                // when the chart is not redrawn.
                mData.Header.DeviceSetting.Voltage = double.Parse(((TextBox)sender).Text);
                
                //直前に表示している値が変更している値と一緒の場合はチャート表示を行わない。
                if(mTxtMeasurementParamsVoltage.Equals(TxtMeasurementParamsVoltage.Text))
                {
                    return;
                }
                //直近の入力値に入力値を設定する。
                mTxtMeasurementParamsVoltage = TxtMeasurementParamsVoltage.Text;
                DrawChart(mData.Header, mData);
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// Leaveイベント
        /// </summary>
        private void TxtMeasurementParamsPF_Leave(object sender, EventArgs e)
        {
            // Same flow as the voltage handler with the 0.01–1.00 range and
            // mTxtMeasurementParamsPF as the last-drawn text.
            try
            {
                if (mData == null)
                {
                    return;
                }
                if (((TextBox)sender).Text.Length == 0)
                {
                    MessageBox.Show("値が入力されていません。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
                try
                {
                    if (PF_MIN_VALUE > double.Parse(((TextBox)sender).Text) ||
                       double.Parse(((TextBox)sender).Text) > PF_MAX_VALUE)
                    {
                        MessageBox.Show("入力した値が不正です。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ((TextBox)sender).Focus();
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("入力した値が不正です。\n有効範囲：" + PF_MIN_VALUE.ToString("F2") + "～" + PF_MAX_VALUE.ToString("F2"), "入力値エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ((TextBox)sender).Focus();
                    return;
                }
                // Written before the change check, so the header holds the value even when no
                // redraw follows.
                mData.Header.DeviceSetting.PF = double.Parse(((TextBox)sender).Text);
                
                //直前に表示している値が変更している値と一緒の場合はチャート表示を行わない。
                if(mTxtMeasurementParamsPF.Equals(TxtMeasurementParamsPF.Text))
                {
                    return;
                }
                //直近の入力値に入力値を設定する。
                mTxtMeasurementParamsPF = TxtMeasurementParamsPF.Text;
                DrawChart(mData.Header, mData);
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        ///「データ閲覧/修正」タブ内の"印刷"ボタンの押下で発生するイベント
        /// </summary>
        private void BntPrintToFile_Click(object sender, EventArgs e)
        {
            try
            {
                // A new PrintDocument reports the default printer's name, which the confirmation
                // names.
                System.Drawing.Printing.PrintDocument printManager = new System.Drawing.Printing.PrintDocument();
                string imagePrinterName = printManager.PrinterSettings.PrinterName;
                if (MessageBox.Show("標準プリンタ(" + imagePrinterName + ")へ出力します。よろしいでしょうか？",
                                    "",MessageBoxButtons.YesNo) != DialogResult.Yes) return;

                //印刷用のレポートの大きさを設定する。
                Size saveChtSizePrt = new Size(ChtDeviceData.Size.Width, ChtDeviceData.Size.Height);
                // The form is hidden while the chart is resized to 1000 × 500, so the resize is
                // not seen; the bitmap is taken at that size.
                this.Visible = false;
                ChtDeviceData.Size = new Size(1000, 500);
                Bitmap imageBitmapPrt = new Bitmap(ChtDeviceData.Size.Width, ChtDeviceData.Size.Height);
                ChtDeviceData.DrawToBitmap(imageBitmapPrt, new Rectangle(0, 0, ChtDeviceData.Size.Width, ChtDeviceData.Size.Height));
                
                //記録情報の印刷処理を行う。
                CLUViewerReportControl viewerCtl = new CLUViewerReportControl();
                // The report is printed with an empty first argument, the loaded mData and the
                // chart bitmap.
                viewerCtl.Print("", mData, imageBitmapPrt);
                imageBitmapPrt.Dispose();
                
                //表示のレポートの大きさを編集モードに変更する。
                ChtDeviceData.Size = new Size( saveChtSizePrt.Width, saveChtSizePrt.Height);
                // An OK-only box returns OK, so the form is shown again once the message is
                // closed.
                if (MessageBox.Show("プリンタへ出力しました。","",MessageBoxButtons.OK) == DialogResult.OK)
                {
                    this.Visible = true;
                }
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        ///「データ閲覧/修正」タブ内の"レポート保存"ボタンの押下で発生するイベント
        /// </summary>
        private void BntImageFileToFile_Click(object sender, EventArgs e)
        {
            //ダイアログ表示用に現在のクライアントのサイズを保存しておく。
            Size saveChtSize = new Size(ChtDeviceData.Size.Width, ChtDeviceData.Size.Height);
            try
            {
                //保存ファイル名を取得する
                //"ファイル名を入力してください"のダイアログボックス
                String strFilterString = @"レポートファイル|*.pdf";
                if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
                {
                    strFilterString = "CTC " + strFilterString;
                }
                else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
                {
                    strFilterString = "DCC " + strFilterString;
                }
                string currentDir = Directory.GetCurrentDirectory();
                saveFileDialog1.FileName = "";
                saveFileDialog1.InitialDirectory = @"";
                saveFileDialog1.Filter = strFilterString;
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Restores the working directory saved before the dialog.
                Directory.SetCurrentDirectory(currentDir);
            }
            catch (Exception ex)
            {
                MessageBox.Show("レポート保存に失敗しました");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
                // A failure before the chart is resized returns here, so the form was never
                // hidden.
                return;
            }

            try
            {
                //レポート保存用に現在のクライアントのサイズを変更する。
                this.Visible = false;
                // Same 1000 × 500 capture as printing, saved through CLUViewerReportControl.Save
                // to the chosen path.
                ChtDeviceData.Size = new Size(1000, 500);
                Bitmap imageBitmapPrt = new Bitmap(ChtDeviceData.Size.Width, ChtDeviceData.Size.Height);
                ChtDeviceData.DrawToBitmap(imageBitmapPrt, new Rectangle(0, 0, ChtDeviceData.Size.Width, ChtDeviceData.Size.Height));

                //ファイル保存用のデータをレポート化してファイル保存する。
                CLUViewerReportControl viewerCtl = new CLUViewerReportControl();
                viewerCtl.Save("", mData, imageBitmapPrt, saveFileDialog1.FileName);
                imageBitmapPrt.Dispose();
                MessageBox.Show("保存完了しました。", "",MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show("レポート保存に失敗しました");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
            finally
            {
                //レポート保存用のダイアログを表示のサイズに戻す。
                ChtDeviceData.Size = new Size(saveChtSize.Width, saveChtSize.Height);
                this.Visible = true;
            }
        }

        /// <summary>
        ///機器の接続を行う。
        /// </summary>
        /// <param name="inPortName">接続機器</param>  
        private void DeviceConnect(String inPortName)
        {
            // Steps run in a fixed order: connect, switch to communication mode, read serial and
            // name, derive the kind, then read the record headers.
            try
            {
                //機器との接続を行う。
                CLUCommandIF.Instance.Connect(inPortName);
                // 100 ms pauses separate the connect, the mode change and the first query.
                Thread.Sleep(100);
                //機器に通信状態監視中の設定を行う。
                CLUCommandIF.Instance.ChangeToCommunicationAndControlMode();
                Thread.Sleep(100);
                //デバイスのシリアルIDの取得と表示を行う。
                this.TxtSerialNo.Text = CLUCommandIF.Instance.GetSerialNoCommand();
                // The name read from the device is both shown and used to derive the device kind
                // on the next line.
                this.TxtDeviceName.Text = CLUCommandIF.Instance.GetVersionPropertyAccessCommand();
                // Every later panel, chart and range check reads this static kind, so it is set
                // before any caller rebuilds the UI.
                CLUDeviceInfo.DeviceKind = CLUDeviceInfo.GetDeviceStrToKind(this.TxtDeviceName.Text);

                // "記録データ"タブの表示切り替え
                List<CLUDataHeader> devHeaders = CLUCommandIF.Instance.GetCLUDataHeader();

                // A failed header read is reported without stopping the connect. BeginInvoke posts
                // the message so it shows after the current handler (Load or WndProc) returns.
                if (CLUCommandIF.Instance.DataHeaderReadFailed == true)
                {
                    ShowMessageDelegate dlgShowMsg = new ShowMessageDelegate(this.ShowMessage);
                    this.BeginInvoke(dlgShowMsg, new object[] { CLUCommandIF.Instance.DataHeaderReadFailedMessage });
                }

                //一旦、リストの内容をクリアする。
                LstDeviceData.Items.Clear();

                //ヘッダーを1件ずつ並べていく。
                for (int i = 0; i < devHeaders.Count(); i++)
                {
                    DateTime tmpDateTime;
                    // The marker date is parsed once per header and compared with each
                    // StartDateTime.
                    DateTime.TryParse("9999/12/31 0:00:00", out tmpDateTime);
                    //記録開始日時が9999/12/31 0:00:00の場合には、存在しない場合と見做す。(機器の出荷時に固定値として設定されている値)
                    if (devHeaders[i].StartDateTime != tmpDateTime)
                    {
                        // Five values in the column order No, start, end, interval in seconds,
                        // data count; the No is 1-based.
                        string[] lvTemp = new string[5] {
                            (i + 1).ToString(),
                            devHeaders[i].StartDateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                            devHeaders[i].EndDateTime.ToString("yyyy/MM/dd HH:mm:ss"),
                            devHeaders[i].DeviceSetting.IntervalSecond.ToString(),
                            devHeaders[i].DataCount.ToString() };
                        LstDeviceData.Items.Add(new ListViewItem(lvTemp));
                        // The list was cleared and gets one row per header, so Items[i] is the row
                        // just added.
                        LstDeviceData.Items[i].Checked = true;
                    }
                    else
                    {
                        string[] lvTemp = new string[5] { 
                            (i + 1).ToString(),
                            DATETIME_NONE_STRING,
                            DATETIME_NONE_STRING,
                            "--------",
                            "--------"
                        };
                        // Placeholder rows carry "--------" in column 3, which
                        // LstDeviceData_ItemChecked checks to keep them unchecked.
                        LstDeviceData.Items.Add(new ListViewItem(lvTemp));
                        LstDeviceData.Items[i].Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go back to the caller, which logs them and shows MSG_ERR_POWEROFF.
                throw ex;
            }
        }

        /// <summary>
        ///エラーメッセージ表示用
        /// </summary>
        private void ShowMessage(String message)
        {
            // Target of ShowMessageDelegate, run on the UI thread through BeginInvoke.
            MessageBox.Show(message);
        }

        /// <summary>
        ///機器の接続を切断する。
        /// </summary>
        private void DeviceDisConnect()
        {
            try
            {
                //機器通信監視状態の解除を行う。（待機状態に戻す。）
                try
                {
                    // A failure to switch the device back to wait mode is ignored, so disconnect
                    // and dispose still run.
                    CLUCommandIF.Instance.ChangeToWaitMode();
                }
                catch { }
                //機器接続の切断を行う。
                CLUCommandIF.Instance.DisConnect();
                // Disposes the CLUCommandIF instance after the port is disconnected.
                CLUCommandIF.Instance.Dispose();
            }
            catch (Exception ex)
            {
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        ///ユーザーの切り替え等に行う内部データの切り離しを行う
        /// 表示のリセット
        /// </summary>
        private void ResetDisplay()
        {
            // Clears the header fields back to their no-device placeholders and the normal gray
            // clock background.
            this.TxtSerialNo.Text = "";
            this.TxtDeviceName.Text = "";
            this.TxtDateTime.BackColor = Color.FromArgb(0xff, 192, 192, 192);
            this.TxtDateTime.Text = DATETIME_NONE_STRING;
            this.TxtBatteryRemainder.Text = BATTERY_NONE_STRING;
            this.LstDeviceData.Items.Clear();
            // initialize true resets bfrConnectDevKind to UNIDENTIFIED, so the next connection
            // rebuilds every list. The panel is built for the current kind, which WndProc has
            // already set to UNIDENTIFIED.
            DispChangeDeviceSetting(CLUDeviceInfo.DeviceKind, true);
            if (mData != null)
            {
                // The data list is cleared before the reference is dropped; later handlers see
                // null and return early.
                mData.Data.Clear();
                mData = null;
            }
            // Focus moves off the measurement inputs after mData is cleared, so their Leave
            // handlers run now and return at the null check instead of checking the blanked
            // fields.
            if (CmbMeasurementParamsType.Focused || TxtMeasurementParamsVoltage.Focused || TxtMeasurementParamsPF.Focused)
            {
                BtnFileOpen.Focus();
            }
            DispChangeDeviceData(CLUDeviceInfo.DeviceKind, true);
            // InitChart with no argument also disables the save, print and report buttons.
            InitChart();
        }

        /// <summary>
        ///チャートの描画
        /// </summary>
        private void DrawChart(CLUDataHeader inHeader, CLUData inData)
        {
            // The zoom is reset before InitChart(true) replaces the chart area and series.
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.ScaleView.ZoomReset(0);
            InitChart(true);
            // values stays null only in the branch that returns, so the list copy below always has
            // an array.
            Double[] values = null;
            Double YOffset = 0.0;
            
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                // UNIDENTIFIED and ZN_CTC11 chart power and ZN_DCC11 charts current. Any other kind
                // draws nothing.
                values = inData.GetElectricPower();
            }
            else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                // For ZN_DCC11 the Y axis starts one unit lower: a minimum of 2.3 gives (int)(2.3
                // - 1.0) = 1.
                YOffset = -1.0;
                values = inData.GetElectricCurr();
            }
            else
            {
                TraceWriter.Instance.OutPutProcessingTraceLine("機器が接続されていません。");
                return;
            }

            List<double> listData = new List<double>(values);
            // Empty data is logged and drawing continues with the fallback scale 1–10.
            if (listData.Count == 0)
            {
                TraceWriter.Instance.OutPutErrorTraceLine("グラフに表示するデータが存在しません。");
            }

            //スケール値設定
            double minData = 1, maxData = 10;
            if (listData.Count > 0)
            {
                // Scale comes from all values in the file.
                minData = listData.Min();
                maxData = listData.Max();
            }
            // The int casts drop the fraction. Example: min 0.4 and max 7.6 give an axis from 0 to
            // (int)8.6 = 8. For ZN_DCC11, YOffset lowers the minimum by one more unit.
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisY.Minimum = (int)(minData + YOffset);//小数点以下切り捨て
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisY.Maximum = (int)(maxData + 1);        //小数点以下繰り上げ
            // Tick spacing is a tenth of the floored span: min 0.4 and max 7.6 give
            // Math.Floor(8.2) / 10 = 0.8. The +1 keeps it above zero when all values are equal,
            // e.g. min = max = 5 gives 0.1; the fallback 1–10 gives 1.
            double modifyInterval = Math.Floor(maxData + 1 - minData) / 10;                    //ゼロ割防止の為、繰り上げ分加算
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisY.Interval = modifyInterval;            //ゼロ割防止の為、繰り上げ分加算
            
            //「チャートデータ」のクリア処理
            ChtDeviceData.Series[CHT_SERIESAREA].Points.Clear();
            // Points are spaced by the header's interval, so with IntervalSecond 2 point 3 lies 6
            // s after StartDateTime. values[i] is read for every i below DataCount, so the array
            // must hold at least DataCount entries.
            for (int i = 0; i < inHeader.DataCount; i++)
            {
                ChtDeviceData.Series[CHT_SERIESAREA].Points.AddXY(inHeader.StartDateTime.AddSeconds(inHeader.DeviceSetting.IntervalSecond * i), values[i]);
            }

            // Points.Clear above also removed the empty placeholder point InitChart added, so
            // pCount is the number of data points.
            int pCount = ChtDeviceData.Series[CHT_SERIESAREA].Points.Count;
            if (pCount > 0)
            {
                // X values are stored as OLE dates, so FromOADate turns the first and last points
                // back into DateTime.
                DateTime StartDT = DateTime.FromOADate(ChtDeviceData.Series[CHT_SERIESAREA].Points[0].XValue);
                DateTime LastDT = DateTime.FromOADate(ChtDeviceData.Series[CHT_SERIESAREA].Points[pCount - 1].XValue);

                // The label shows the widest date field that differs: a range crossing a year gets
                // "yy/MM/dd HH:mm:ss", one within a month but over several days gets "dd
                // HH:mm:ss", and one within a day only "HH:mm:ss". Field differences are compared,
                // so the 31st to the 1st of the next month counts as a month change.
                if (LastDT.Year - StartDT.Year > 0)
                {
                    ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.LabelStyle.Format = @"yy/MM/dd HH:mm:ss";
                }
                else if( LastDT.Month - StartDT.Month > 0 )
                {
                    ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.LabelStyle.Format = @"MM/dd HH:mm:ss";
                }
                else if( LastDT.Day - StartDT.Day > 0 )
                {
                    ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.LabelStyle.Format = @"dd HH:mm:ss";
                }
                else
                {
                    ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.LabelStyle.Format = @"HH:mm:ss";
                }
            }
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Minutes;
            // The scroll buttons move the view by one minute.
            ChtDeviceData.ChartAreas[CHT_CHARTAREA].AxisX.ScaleView.SmallScrollSize = 1;
        }

        /// <summary>
        ///チャートの初期化
        /// </summary>
        private void InitChart( bool bolChartOnly = false)
        {
            // Clearing removes the designer's "ChtAreaDeviceData" area and series. The new ones
            // are named by CHT_CHARTAREA and CHT_SERIESAREA, which DrawChart looks up by name;
            // ChtDeviceData_MouseClick uses ChartAreas[0], the same single area.
            ChtDeviceData.Series.Clear();
            ChtDeviceData.ChartAreas.Clear();

            // ChartArea
            ChtDeviceData.ChartAreas.Add(CHT_CHARTAREA);
            //ChtDeviceData
            ChtDeviceData.Series.Add(CHT_SERIESAREA);

            ChartArea cArea = ChtDeviceData.ChartAreas[CHT_CHARTAREA];
            //----------------------------------
            // X軸用設定
            cArea.InnerPlotPosition.Auto = true;
            // X values are dates, so intervals, grid and tick marks are set in seconds.
            cArea.AxisX.IntervalOffsetType = DateTimeIntervalType.Seconds;
            cArea.AxisX.IntervalType = DateTimeIntervalType.Seconds;
            // The X axis starts at the first timestamp rather than at zero.
            cArea.AxisX.IsStartedFromZero = false;
            cArea.AxisX.LabelStyle.Format = @"HH:mm:ss";
            cArea.AxisX.MajorGrid.IntervalType = DateTimeIntervalType.Seconds;
            cArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            cArea.AxisX.MajorTickMark.IntervalType = DateTimeIntervalType.Seconds;
            cArea.AxisX.ScrollBar.BackColor = Color.Silver;
            cArea.AxisX.ScrollBar.ButtonColor = Color.Gray;
            cArea.AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.SmallScroll;
            cArea.AxisX.ScrollBar.IsPositionedInside = false;
            cArea.AxisX.ScrollBar.LineColor = Color.Silver;
            cArea.AxisX.ScrollBar.Size = 18;
            cArea.AxisX2.MajorGrid.Enabled = false;

            //----------------------------------
            // Y軸用設定
            cArea.AxisY.Interval = 1;
            cArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            cArea.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dot;

            //----------------------------------
            // カーソルの動作設定
            cArea.CursorX.IntervalType = DateTimeIntervalType.Seconds;
            // User selection on the X cursor lets a drag zoom into a time range; a right click on
            // the chart resets it.
            cArea.CursorX.IsUserEnabled = true;
            cArea.CursorX.IsUserSelectionEnabled = true;

            // Axis titles follow the kind: power in kW for UNIDENTIFIED/ZN_CTC11, current in A for
            // ZN_DCC11, and a placeholder title for any other kind.
            if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.UNIDENTIFIED) || CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_CTC11))
            {
                cArea.AxisX.Title = "計測時間";
                cArea.AxisY.Title = "瞬時電力(kW)";
            }
            else if (CLUDeviceInfo.DeviceKind.Equals(DeviceKindEnum.ZN_DCC11))
            {
                cArea.AxisX.Title = "時刻";
                cArea.AxisY.Title = "瞬時電流(A)";
            }
            else
            {
                cArea.AxisX.Title = "# デバイス不明 #";
                cArea.AxisY.Title = "";
            }
            //----------------------------------
            //シリーズ（データ）の設定
            Series sery = ChtDeviceData.Series[CHT_SERIESAREA];
            sery.ChartArea = CHT_CHARTAREA;
            sery.ChartType = SeriesChartType.Line;
            sery.MarkerStyle = MarkerStyle.Circle;
            sery.Color = System.Drawing.Color.Blue;
            // One empty point keeps the series non-empty before data is drawn; DrawChart clears it
            // before adding data.
            DataPoint pt = new DataPoint(0, 0);
            pt.IsEmpty = true;
            sery.Points.Add(pt);

            // DrawChart passes true so the buttons enabled by BtnFileOpen stay enabled across
            // redraws.
            if(bolChartOnly)
            {
                return;
            }
            //計測データの保存機能とレポート作成機能を無効にする。
            this.BntSaveToFile.Enabled = false;
            // A full reset disables save, print and report until another file is opened.
            this.BntPrintToFile.Enabled = false;
            this.BntImageFileToFile.Enabled = false;
        }

        /// <summary>
        /// Replaces each of the nine characters \ / : * ? " &lt; &gt; | with '_', so "A:B" becomes
        /// "A_B"; other characters are left as they are.
        /// </summary>
        private string chgNotUseFileNameChr(string strChkFileName)
        {
            string[] strChar = { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
            for (int i = 0; i < strChar.Length; i++)
            {
                strChkFileName = strChkFileName.Replace(strChar[i], "_");
            }
            return strChkFileName;
        }

        /// <summary>
        /// Runs on the UI thread for every window message; only WM_DEVICECHANGE is examined, and
        /// base.WndProc is called for every message.
        /// </summary>
        protected override void WndProc(ref Message m)//Windows メッセージの検出
        {
            //Windowsメッセージがデバイスの構成変更の時
            if (m.Msg == (int)WM.WM_DEVICECHANGE)
            {
                try
                {
                    //抜き差しイベント
                    if (IntPtr.Zero != m.LParam)
                    {
                        // 挿された時の処理
                        if (((int)m.WParam) == (int)DBT_DEVICECHANGE.DBT_DEVICEARRIVAL)
                        {
                            // Only the three header fields are read from LParam, to check whether
                            // the change concerns a port.
                            DEV_BROADCAST_VOLUME tmpDBV 
                                = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
                            
                            //タイプ：DBT_DEVTYP_PORT(0x00000003)
                            if ((uint)DBT_DEVTP.DBT_DEVTYP_PORT == tmpDBV.dbcv_devicetype)
                            {
                                //パラメーターはデバイス名
                                string portName = Marshal.PtrToStringUni((System.IntPtr)(m.LParam.ToInt64() + Marshal.SizeOf(typeof(DEV_BROADCAST_VOLUME))));
                                // Any connect failure here is logged and reported, and the
                                // device-change handling ends for this message.
                                try
                                {
                                    // While a port is already connected, a second port arriving is
                                    // ignored.
                                    if( CLUCommandIF.IsConnected == false )
                                    {
                                        // Same connect, panel rebuild, previous-kind update and
                                        // chart rebuild sequence as
                                        // SimpleErectricPowerChecker_Load.
                                        DeviceConnect(portName);
                                        c_OpenToolStripMenuItem_Click(null, null);
                                        DispChangeDeviceSetting(CLUDeviceInfo.DeviceKind, false);
                                        DispChangeDeviceData(CLUDeviceInfo.DeviceKind, false);
                                        if (!(bfrConnectDevKind.Equals(CLUDeviceInfo.DeviceKind)))
                                        {
                                            bfrConnectDevKind = CLUDeviceInfo.DeviceKind;
                                        }
                                        InitChart();
                                    }
                                }
                                catch(Exception ex)
                                {
                                    TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
                                    ShowMessageDelegate dlgShowMsg = new ShowMessageDelegate(this.ShowMessage);
                                    // BeginInvoke posts the message box so it appears after
                                    // WndProc returns, instead of blocking message handling.
                                    this.BeginInvoke(dlgShowMsg, new object[] { SimpleErectricPowerChecker.MSG_ERR_POWEROFF });
                                }
                            }
                        }
                        //抜かれた時の処理
                        else if (((int)m.WParam) == (int)DBT_DEVICECHANGE.DBT_DEVICEREMOVECOMPLETE ||
                                 ((int)m.WParam) == (int)DBT_DEVICECHANGE.DBT_DEVNODES_CHANGED)
                        {
                            // Both remove-complete and nodes-changed are treated as a possible
                            // removal once LParam is non-zero.
                            DEV_BROADCAST_VOLUME tmpDBV 
                                = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
                            //タイプ：DBT_DEVTYP_PORT(0x00000003)
                            if ((uint)DBT_DEVTP.DBT_DEVTYP_PORT == tmpDBV.dbcv_devicetype)
                            {
                                // The removed port's name, e.g. "COM3", is read from right after
                                // the header and compared with the connected port name.
                                string tmpDevicename = Marshal.PtrToStringUni((System.IntPtr)(m.LParam.ToInt64() + Marshal.SizeOf(typeof(DEV_BROADCAST_VOLUME))));
                                string tmpPortName = CLUCommandIF.Instance.GetPortName();
                                // A null port name or a different port leaves the connection and
                                // display as they are.
                                if( tmpPortName != null && tmpPortName == tmpDevicename )
                                {
                                    // UNIDENTIFIED also serves as the "no device" state, as set in the
                                    // constructor. It must be set before ResetDisplay, which
                                    // rebuilds the panels for the current kind.
                                    CLUDeviceInfo.DeviceKind = DeviceKindEnum.UNIDENTIFIED;
                                    this.ResetDisplay();
                                    WindowState = FormWindowState.Minimized;
                                    // Called directly so the form hides from the taskbar and the
                                    // tray icon appears, the same as a user minimize.
                                    SimpleErectricPowerChecker_Resize(null, null);
                                }
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    // Exceptions during device-change handling go to the console only, and the
                    // message still reaches base.WndProc.
                    Console.WriteLine(ex.Message);
                } 
            }
            // Every message, including WM_DEVICECHANGE, continues to the default window procedure.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Returns the port name taken from the last matching Plug and Play device caption, or ""
        /// when none matches, a WMI query fails or no collection is returned.
        /// </summary>
        private string SearchDevice(string inDeviceName)
        {
            string outPortname = "";
            // Win32_PnPEntity lists every Plug and Play device, with its display text in the
            // Caption property.
            ManagementClass mgmtClass = new ManagementClass("Win32_PnPEntity");
            if( mgmtClass == null )
                return string.Empty;
            ManagementObjectCollection mgmtObjcetCollection = null;
            try
            {
                mgmtObjcetCollection = mgmtClass.GetInstances();
            }
            catch
            {
                // A WMI failure is shown to the user and treated as no device found.
                MessageBox.Show("WindowsのWMIが正常に動作していません。\nWMIの修復をおこなってから再度実行してください。");
                return string.Empty;
            }
            if (mgmtObjcetCollection == null)
                return string.Empty;

            string devString;
            //デバイスマネージャから「Ports (COM & LPT)」配下に "PCL100 マジックルータ (COM*)"のような表示を探す。
            foreach (ManagementObject mgmtObjcet in mgmtObjcetCollection)
            {
               //ポート名が取得できない場合は次へ
               if (mgmtObjcet.GetPropertyValue("Caption") == null)
                   continue;
               // Devices without a Caption were skipped above, so ToString is only called on a
               // real value.
               devString = mgmtObjcet.GetPropertyValue("Caption").ToString();
               if(devString.IndexOf(inDeviceName) != -1 )
               {
                   // The part after the length of inDeviceName is kept: with inDeviceName "Name",
                   // "Name (COM3)" gives " (COM3)", then "(COM3)" after Trim, then "COM3" once the
                   // brackets are removed.
                   outPortname = devString.Substring(inDeviceName.Length);
                   outPortname = outPortname.Trim();
                   outPortname = outPortname.Replace("(", "");
                   outPortname = outPortname.Replace(")", "");
                   // Later matches overwrite outPortname, so with several matching devices the
                   // last one is returned.
                   Trace.WriteLine(outPortname);
               }
            }
            return outPortname;
        }

        /// <summary>
        ///リストボックス項目の確認
        /// </summary>
        private void LstDeviceData_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Column 3 is the interval column, which holds "--------" only in placeholder rows;
            // those rows cannot stay checked, whatever checked them.
            if (LstDeviceData.Items[e.Item.Index].SubItems[3].Text.Contains("--------"))
            {
                LstDeviceData.Items[e.Item.Index].Checked = false;
            }
        }

        /// <summary >
        ///リセットボタンイベント
        ///</summary> 
        private void BtnZeroAdjSettingsreset_Click(object sender, EventArgs e)
        {
            try
            {
                //零点調整リセットコマンド送信
                CLUCommandIF.Instance.ResetDeviceSettingInformationCommand();

                //デバイスの設定値を取得して表示する。
                float ZeroAdjSettings = CLUCommandIF.Instance.GetZeroAdjSettings();
                // The text is updated only when the value read back is 0; any other value leaves
                // the previous text shown.
                if (ZeroAdjSettings == 0)
                {
                    TxtDeviceSettingZeroAdj.Text = ZeroAdjSettings.ToString();
                }
            }
            catch (Exception ex)
            {
                // A failed reset or read-back is reported and logged; the shown value is not
                // changed.
                MessageBox.Show("リセットに失敗しました。");
                TraceWriter.Instance.OutPutErrorTraceLine(ex.Message);
            }
        }

        /// <summary>
        /// Enterイベント
        /// 力率の入力エラーチェック用
        /// </summary>
        private void TxtMeasurementParamsPF_Enter(object sender, EventArgs e)
        {
            // Saves the PF text on entry so TxtMeasurementParamsPF_Leave can skip a redraw when it
            // is unchanged.
            mTxtMeasurementParamsPF = TxtMeasurementParamsPF.Text;
        }

        /// <summary> 
        /// Enterイベント
        /// 電圧の入力エラーチェック用
        /// </summary>
        private void TxtMeasurementParamsVoltage_Enter(object sender, EventArgs e)
        {
            // Saves the voltage text on entry for the same no-change check in
            // TxtMeasurementParamsVoltage_Leave.
            mTxtMeasurementParamsVoltage = TxtMeasurementParamsVoltage.Text;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the tray icon and its menu, then the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container created in InitializeComponent; the tray icon and context menu are added to it
        /// so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox TxtDateTime;
        private System.Windows.Forms.Button BtnSetDateTime;
        private System.Windows.Forms.Label LblDateTime;
        private System.Windows.Forms.TextBox TxtSerialNo;
        private System.Windows.Forms.Label LblSerialNo;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button BtnSaveDeviceData;
        private System.Windows.Forms.Button BtnClearDeviceData;
        private System.Windows.Forms.GroupBox GrpBxDeviceSettings;
        private System.Windows.Forms.Label LblDeviceSettingPF;
        private System.Windows.Forms.Label LblDeviceSettingMode;
        private System.Windows.Forms.Label LblDeviceSettingVoltage;
        private System.Windows.Forms.Label LblDeviceSettingFreq;
        private System.Windows.Forms.Label LblDeviceSettingType;
        private System.Windows.Forms.ComboBox CmbDeviceSettingMode;
        private System.Windows.Forms.Label LblDeviceSettingMemory;
        private System.Windows.Forms.Label LblDeviceSettingLowCut;
        private System.Windows.Forms.Label LblDeviceSettingInterval;
        private System.Windows.Forms.ComboBox CmbDeviceSettingFreq;
        private System.Windows.Forms.ComboBox CmbDeviceSettingType;
        private System.Windows.Forms.TextBox TxtDeviceSettingPF;
        private System.Windows.Forms.TextBox TxtDeviceSettingVoltage;
        private System.Windows.Forms.Button BtnSettingsUpload;
        private System.Windows.Forms.Button BtnSettingsDownload;
        private System.Windows.Forms.ComboBox CmbDeviceSettingMemory;
        private System.Windows.Forms.ComboBox CmbDeviceSettingInterval;
        private System.Windows.Forms.TextBox TxtDeviceSettingLowCut;
        private System.Windows.Forms.GroupBox GrpBxDeviceData;
        /// <summary>
        /// Chart that InitChart rebuilds and DrawChart fills; the print and report handlers resize
        /// it to 1000 × 500 for capture.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart ChtDeviceData;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl TabCtlDataView;
        private System.Windows.Forms.TabPage TabPgDataGet;
        private System.Windows.Forms.TabPage TabPgDeviceSettings;
        private System.Windows.Forms.TabPage TabPgDataView;
        private System.Windows.Forms.Label LblBatteryRemainder;
        private System.Windows.Forms.TextBox TxtBatteryRemainder;
        private System.Windows.Forms.GroupBox GrpBxMeasurementParamaters;
        private System.Windows.Forms.Label LblDataCountString;
        private System.Windows.Forms.Label LblEndDateTimeValue;
        private System.Windows.Forms.Label LblEndDateTime;
        private System.Windows.Forms.Label LblBeginDateTimeValue;
        private System.Windows.Forms.Label LblBeginDateTime;
        private System.Windows.Forms.ComboBox CmbMeasurementParamsType;
        private System.Windows.Forms.ComboBox CmbMeasurementParamsMode;
        private System.Windows.Forms.Label LblMeasurementParamsPF;
        private System.Windows.Forms.TextBox TxtMeasurementParamsPF;
        private System.Windows.Forms.TextBox TxtMeasurementParamsVoltage;
        private System.Windows.Forms.Label LblMeasurementParamatersMode;
        private System.Windows.Forms.Label LblMeasurementParamsVoltage;
        private System.Windows.Forms.Label LblMeasurementParamsFreq;
        private System.Windows.Forms.Label LblMeasurementParamsType;
        /// <summary>
        /// One row per device record block, in block order; the row index is passed to GetCLUData
        /// as the block number.
        /// </summary>
        private System.Windows.Forms.ListView LstDeviceData;
        private System.Windows.Forms.ColumnHeader MeasureBeginDatetime;
        private System.Windows.Forms.ColumnHeader MeasureEndDatetime;
        private System.Windows.Forms.ColumnHeader RecordInterval;
        private System.Windows.Forms.ColumnHeader RecordDataCount;
        /// <summary>
        /// Tray icon shown while the form is hidden; double-click and its menu bring the form back.
        /// </summary>
        private System.Windows.Forms.NotifyIcon IconCLUManager;
        private System.Windows.Forms.ContextMenuStrip MenuCLUManager;
        private System.Windows.Forms.ToolStripMenuItem c_OpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem c_CloseToolStripMenuItem;
        private System.Windows.Forms.Button BntSaveToFile;
        private System.Windows.Forms.Button BtnFileOpen;
        private System.Windows.Forms.ColumnHeader BlockNo;
        private System.Windows.Forms.Label LblDataCount;
        private System.Windows.Forms.Button BntPrintToFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button BtnDataAllSelect;
        private System.Windows.Forms.Button BtnDataAllReject;
        private System.Windows.Forms.Button BntImageFileToFile;
        /// <summary>
        /// Progress for BtnSaveDeviceData, advanced once per list row and reset to 0 when done.
        /// </summary>
        private System.Windows.Forms.ProgressBar PrBarDispData;
        private System.Windows.Forms.Label LblMeasurementParamsFreqValue;
        private System.Windows.Forms.Label LblDeviceName;
        private System.Windows.Forms.TextBox TxtDeviceName;
        private System.Windows.Forms.GroupBox GrpBxDeviceSettingZeroAdj;
        private System.Windows.Forms.TextBox TxtDeviceSettingZeroAdj;
        private System.Windows.Forms.Button BtnZeroAdjSettingsreset;

        /// <summary>
        /// 画面部品の生成と配置
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(0D, 0D);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleErectricPowerChecker));
            this.TxtDateTime = new System.Windows.Forms.TextBox();
            this.BtnSetDateTime = new System.Windows.Forms.Button();
            this.LblDateTime = new System.Windows.Forms.Label();
            this.TxtSerialNo = new System.Windows.Forms.TextBox();
            this.LblSerialNo = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.BtnDataAllReject = new System.Windows.Forms.Button();
            this.BtnDataAllSelect = new System.Windows.Forms.Button();
            this.LstDeviceData = new System.Windows.Forms.ListView();
            this.BlockNo = new System.Windows.Forms.ColumnHeader();
            this.MeasureBeginDatetime = new System.Windows.Forms.ColumnHeader();
            this.MeasureEndDatetime = new System.Windows.Forms.ColumnHeader();
            this.RecordInterval = new System.Windows.Forms.ColumnHeader();
            this.RecordDataCount = new System.Windows.Forms.ColumnHeader();
            this.BtnSaveDeviceData = new System.Windows.Forms.Button();
            this.BtnClearDeviceData = new System.Windows.Forms.Button();
            this.GrpBxDeviceSettings = new System.Windows.Forms.GroupBox();
            this.GrpBxDeviceSettingZeroAdj = new System.Windows.Forms.GroupBox();
            this.TxtDeviceSettingZeroAdj = new System.Windows.Forms.TextBox();
            this.BtnZeroAdjSettingsreset = new System.Windows.Forms.Button();
            this.CmbDeviceSettingFreq = new System.Windows.Forms.ComboBox();
            this.LblDeviceSettingMemory = new System.Windows.Forms.Label();
            this.CmbDeviceSettingType = new System.Windows.Forms.ComboBox();
            this.BtnSettingsUpload = new System.Windows.Forms.Button();
            this.CmbDeviceSettingMode = new System.Windows.Forms.ComboBox();
            this.BtnSettingsDownload = new System.Windows.Forms.Button();
            this.LblDeviceSettingPF = new System.Windows.Forms.Label();
            this.CmbDeviceSettingMemory = new System.Windows.Forms.ComboBox();
            this.TxtDeviceSettingPF = new System.Windows.Forms.TextBox();
            this.CmbDeviceSettingInterval = new System.Windows.Forms.ComboBox();
            this.TxtDeviceSettingVoltage = new System.Windows.Forms.TextBox();
            this.LblDeviceSettingLowCut = new System.Windows.Forms.Label();
            this.LblDeviceSettingMode = new System.Windows.Forms.Label();
            this.LblDeviceSettingVoltage = new System.Windows.Forms.Label();
            this.LblDeviceSettingInterval = new System.Windows.Forms.Label();
            this.LblDeviceSettingFreq = new System.Windows.Forms.Label();
            this.LblDeviceSettingType = new System.Windows.Forms.Label();
            this.TxtDeviceSettingLowCut = new System.Windows.Forms.TextBox();
            this.GrpBxDeviceData = new System.Windows.Forms.GroupBox();
            this.BntImageFileToFile = new System.Windows.Forms.Button();
            this.BntPrintToFile = new System.Windows.Forms.Button();
            this.BntSaveToFile = new System.Windows.Forms.Button();
            this.BtnFileOpen = new System.Windows.Forms.Button();
            this.GrpBxMeasurementParamaters = new System.Windows.Forms.GroupBox();
            this.LblMeasurementParamsFreqValue = new System.Windows.Forms.Label();
            this.LblDataCount = new System.Windows.Forms.Label();
            this.LblDataCountString = new System.Windows.Forms.Label();
            this.LblEndDateTimeValue = new System.Windows.Forms.Label();
            this.LblEndDateTime = new System.Windows.Forms.Label();
            this.LblBeginDateTimeValue = new System.Windows.Forms.Label();
            this.LblBeginDateTime = new System.Windows.Forms.Label();
            this.CmbMeasurementParamsType = new System.Windows.Forms.ComboBox();
            this.CmbMeasurementParamsMode = new System.Windows.Forms.ComboBox();
            this.LblMeasurementParamsPF = new System.Windows.Forms.Label();
            this.TxtMeasurementParamsPF = new System.Windows.Forms.TextBox();
            this.TxtMeasurementParamsVoltage = new System.Windows.Forms.TextBox();
            this.LblMeasurementParamatersMode = new System.Windows.Forms.Label();
            this.LblMeasurementParamsVoltage = new System.Windows.Forms.Label();
            this.LblMeasurementParamsFreq = new System.Windows.Forms.Label();
            this.LblMeasurementParamsType = new System.Windows.Forms.Label();
            this.ChtDeviceData = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.TabCtlDataView = new System.Windows.Forms.TabControl();
            this.TabPgDataGet = new System.Windows.Forms.TabPage();
            this.TabPgDeviceSettings = new System.Windows.Forms.TabPage();
            this.TabPgDataView = new System.Windows.Forms.TabPage();
            this.LblBatteryRemainder = new System.Windows.Forms.Label();
            this.TxtBatteryRemainder = new System.Windows.Forms.TextBox();
            this.IconCLUManager = new System.Windows.Forms.NotifyIcon(this.components);
            this.MenuCLUManager = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.c_OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c_CloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.PrBarDispData = new System.Windows.Forms.ProgressBar();
            this.LblDeviceName = new System.Windows.Forms.Label();
            this.TxtDeviceName = new System.Windows.Forms.TextBox();
            this.groupBox4.SuspendLayout();
            this.GrpBxDeviceSettings.SuspendLayout();
            this.GrpBxDeviceSettingZeroAdj.SuspendLayout();
            this.GrpBxDeviceData.SuspendLayout();
            this.GrpBxMeasurementParamaters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChtDeviceData)).BeginInit();
            this.TabCtlDataView.SuspendLayout();
            this.TabPgDataGet.SuspendLayout();
            this.TabPgDeviceSettings.SuspendLayout();
            this.TabPgDataView.SuspendLayout();
            this.MenuCLUManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // TxtDateTime
            // 
            this.TxtDateTime.Location = new System.Drawing.Point(61, 29);
            this.TxtDateTime.Name = "TxtDateTime";
            this.TxtDateTime.ReadOnly = true;
            this.TxtDateTime.Size = new System.Drawing.Size(133, 19);
            this.TxtDateTime.TabIndex = 2;
            this.TxtDateTime.TabStop = false;
            // 
            // BtnSetDateTime
            // 
            this.BtnSetDateTime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnSetDateTime.Location = new System.Drawing.Point(198, 27);
            this.BtnSetDateTime.Name = "BtnSetDateTime";
            this.BtnSetDateTime.Size = new System.Drawing.Size(42, 24);
            this.BtnSetDateTime.TabIndex = 1;
            this.BtnSetDateTime.Text = "同期";
            this.BtnSetDateTime.UseVisualStyleBackColor = true;
            this.BtnSetDateTime.Click += new System.EventHandler(this.BtnSetDateTime_Click);
            // 
            // LblDateTime
            // 
            this.LblDateTime.AutoSize = true;
            this.LblDateTime.Location = new System.Drawing.Point(6, 32);
            this.LblDateTime.Name = "LblDateTime";
            this.LblDateTime.Size = new System.Drawing.Size(53, 12);
            this.LblDateTime.TabIndex = 0;
            this.LblDateTime.Text = "機器日時";
            // 
            // TxtSerialNo
            // 
            this.TxtSerialNo.Location = new System.Drawing.Point(311, 7);
            this.TxtSerialNo.Name = "TxtSerialNo";
            this.TxtSerialNo.ReadOnly = true;
            this.TxtSerialNo.Size = new System.Drawing.Size(68, 19);
            this.TxtSerialNo.TabIndex = 2;
            this.TxtSerialNo.TabStop = false;
            this.TxtSerialNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LblSerialNo
            // 
            this.LblSerialNo.AutoSize = true;
            this.LblSerialNo.Location = new System.Drawing.Point(253, 10);
            this.LblSerialNo.Name = "LblSerialNo";
            this.LblSerialNo.Size = new System.Drawing.Size(55, 12);
            this.LblSerialNo.TabIndex = 0;
            this.LblSerialNo.Text = "シリアルNo";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.BtnDataAllReject);
            this.groupBox4.Controls.Add(this.BtnDataAllSelect);
            this.groupBox4.Controls.Add(this.LstDeviceData);
            this.groupBox4.Controls.Add(this.BtnSaveDeviceData);
            this.groupBox4.Controls.Add(this.BtnClearDeviceData);
            this.groupBox4.Location = new System.Drawing.Point(1, -2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(554, 312);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            // 
            // BtnDataAllReject
            // 
            this.BtnDataAllReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnDataAllReject.Location = new System.Drawing.Point(126, 278);
            this.BtnDataAllReject.Name = "BtnDataAllReject";
            this.BtnDataAllReject.Size = new System.Drawing.Size(114, 27);
            this.BtnDataAllReject.TabIndex = 2;
            this.BtnDataAllReject.Text = "データ全選択解除";
            this.BtnDataAllReject.UseVisualStyleBackColor = true;
            this.BtnDataAllReject.Click += new System.EventHandler(this.BtnDataAllReject_Click);
            // 
            // BtnDataAllSelect
            // 
            this.BtnDataAllSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnDataAllSelect.Location = new System.Drawing.Point(6, 278);
            this.BtnDataAllSelect.Name = "BtnDataAllSelect";
            this.BtnDataAllSelect.Size = new System.Drawing.Size(114, 27);
            this.BtnDataAllSelect.TabIndex = 1;
            this.BtnDataAllSelect.Text = "データ全選択";
            this.BtnDataAllSelect.UseVisualStyleBackColor = true;
            this.BtnDataAllSelect.Click += new System.EventHandler(this.BtnDataAllSelect_Click);
            // 
            // LstDeviceData
            // 
            this.LstDeviceData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LstDeviceData.CheckBoxes = true;
            this.LstDeviceData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.BlockNo,
            this.MeasureBeginDatetime,
            this.MeasureEndDatetime,
            this.RecordInterval,
            this.RecordDataCount});
            this.LstDeviceData.Location = new System.Drawing.Point(6, 12);
            this.LstDeviceData.Name = "LstDeviceData";
            this.LstDeviceData.Size = new System.Drawing.Size(545, 263);
            this.LstDeviceData.TabIndex = 0;
            this.LstDeviceData.UseCompatibleStateImageBehavior = false;
            this.LstDeviceData.View = System.Windows.Forms.View.Details;
            this.LstDeviceData.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LstDeviceData_ItemChecked);
            // 
            // BlockNo
            // 
            this.BlockNo.Text = "No";
            this.BlockNo.Width = 50;
            // 
            // MeasureBeginDatetime
            // 
            this.MeasureBeginDatetime.Text = "記録開始日時";
            this.MeasureBeginDatetime.Width = 120;
            // 
            // MeasureEndDatetime
            // 
            this.MeasureEndDatetime.Text = "記録終了日時";
            this.MeasureEndDatetime.Width = 120;
            // 
            // RecordInterval
            // 
            this.RecordInterval.Text = "記録間隔(sec)";
            this.RecordInterval.Width = 100;
            // 
            // RecordDataCount
            // 
            this.RecordDataCount.Text = "記録データ数";
            this.RecordDataCount.Width = 100;
            // 
            // BtnSaveDeviceData
            // 
            this.BtnSaveDeviceData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSaveDeviceData.Location = new System.Drawing.Point(437, 278);
            this.BtnSaveDeviceData.Name = "BtnSaveDeviceData";
            this.BtnSaveDeviceData.Size = new System.Drawing.Size(114, 27);
            this.BtnSaveDeviceData.TabIndex = 4;
            this.BtnSaveDeviceData.Text = "データ取り込み";
            this.BtnSaveDeviceData.UseVisualStyleBackColor = true;
            this.BtnSaveDeviceData.Click += new System.EventHandler(this.BtnSaveDeviceData_Click);
            // 
            // BtnClearDeviceData
            // 
            this.BtnClearDeviceData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClearDeviceData.Location = new System.Drawing.Point(317, 278);
            this.BtnClearDeviceData.Name = "BtnClearDeviceData";
            this.BtnClearDeviceData.Size = new System.Drawing.Size(114, 27);
            this.BtnClearDeviceData.TabIndex = 3;
            this.BtnClearDeviceData.Text = "記録全消去";
            this.BtnClearDeviceData.UseVisualStyleBackColor = true;
            this.BtnClearDeviceData.Click += new System.EventHandler(this.BtmClearDeviceData_Click);
            // 
            // GrpBxDeviceSettings
            // 
            this.GrpBxDeviceSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrpBxDeviceSettings.Controls.Add(this.GrpBxDeviceSettingZeroAdj);
            this.GrpBxDeviceSettings.Controls.Add(this.CmbDeviceSettingFreq);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingMemory);
            this.GrpBxDeviceSettings.Controls.Add(this.CmbDeviceSettingType);
            this.GrpBxDeviceSettings.Controls.Add(this.BtnSettingsUpload);
            this.GrpBxDeviceSettings.Controls.Add(this.CmbDeviceSettingMode);
            this.GrpBxDeviceSettings.Controls.Add(this.BtnSettingsDownload);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingPF);
            this.GrpBxDeviceSettings.Controls.Add(this.CmbDeviceSettingMemory);
            this.GrpBxDeviceSettings.Controls.Add(this.TxtDeviceSettingPF);
            this.GrpBxDeviceSettings.Controls.Add(this.CmbDeviceSettingInterval);
            this.GrpBxDeviceSettings.Controls.Add(this.TxtDeviceSettingVoltage);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingLowCut);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingMode);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingVoltage);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingInterval);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingFreq);
            this.GrpBxDeviceSettings.Controls.Add(this.LblDeviceSettingType);
            this.GrpBxDeviceSettings.Controls.Add(this.TxtDeviceSettingLowCut);
            this.GrpBxDeviceSettings.Location = new System.Drawing.Point(1, -3);
            this.GrpBxDeviceSettings.Name = "GrpBxDeviceSettings";
            this.GrpBxDeviceSettings.Size = new System.Drawing.Size(554, 307);
            this.GrpBxDeviceSettings.TabIndex = 0;
            this.GrpBxDeviceSettings.TabStop = false;
            // 
            // GrpBxDeviceSettingZeroAdj
            // 
            this.GrpBxDeviceSettingZeroAdj.Controls.Add(this.TxtDeviceSettingZeroAdj);
            this.GrpBxDeviceSettingZeroAdj.Controls.Add(this.BtnZeroAdjSettingsreset);
            this.GrpBxDeviceSettingZeroAdj.Location = new System.Drawing.Point(17, 105);
            this.GrpBxDeviceSettingZeroAdj.Name = "GrpBxDeviceSettingZeroAdj";
            this.GrpBxDeviceSettingZeroAdj.Size = new System.Drawing.Size(364, 59);
            this.GrpBxDeviceSettingZeroAdj.TabIndex = 21;
            this.GrpBxDeviceSettingZeroAdj.TabStop = false;
            this.GrpBxDeviceSettingZeroAdj.Text = "ゼロアジャスト値(A)";
            // 
            // TxtDeviceSettingZeroAdj
            // 
            this.TxtDeviceSettingZeroAdj.Enabled = false;
            this.TxtDeviceSettingZeroAdj.Location = new System.Drawing.Point(39, 24);
            this.TxtDeviceSettingZeroAdj.MaxLength = 4;
            this.TxtDeviceSettingZeroAdj.Name = "TxtDeviceSettingZeroAdj";
            this.TxtDeviceSettingZeroAdj.Size = new System.Drawing.Size(69, 19);
            this.TxtDeviceSettingZeroAdj.TabIndex = 22;
            // 
            // BtnZeroAdjSettingsreset
            // 
            this.BtnZeroAdjSettingsreset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnZeroAdjSettingsreset.Location = new System.Drawing.Point(221, 20);
            this.BtnZeroAdjSettingsreset.Name = "BtnZeroAdjSettingsreset";
            this.BtnZeroAdjSettingsreset.Size = new System.Drawing.Size(118, 27);
            this.BtnZeroAdjSettingsreset.TabIndex = 19;
            this.BtnZeroAdjSettingsreset.Text = "リセット";
            this.BtnZeroAdjSettingsreset.UseVisualStyleBackColor = true;
            this.BtnZeroAdjSettingsreset.Click += new System.EventHandler(this.BtnZeroAdjSettingsreset_Click);
            // 
            // CmbDeviceSettingFreq
            // 
            this.CmbDeviceSettingFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDeviceSettingFreq.FormattingEnabled = true;
            this.CmbDeviceSettingFreq.Location = new System.Drawing.Point(204, 95);
            this.CmbDeviceSettingFreq.Name = "CmbDeviceSettingFreq";
            this.CmbDeviceSettingFreq.Size = new System.Drawing.Size(69, 20);
            this.CmbDeviceSettingFreq.TabIndex = 11;
            // 
            // LblDeviceSettingMemory
            // 
            this.LblDeviceSettingMemory.AutoSize = true;
            this.LblDeviceSettingMemory.Location = new System.Drawing.Point(288, 74);
            this.LblDeviceSettingMemory.Name = "LblDeviceSettingMemory";
            this.LblDeviceSettingMemory.Size = new System.Drawing.Size(57, 12);
            this.LblDeviceSettingMemory.TabIndex = 7;
            this.LblDeviceSettingMemory.Text = "収録モード";
            this.LblDeviceSettingMemory.Visible = false;
            // 
            // CmbDeviceSettingType
            // 
            this.CmbDeviceSettingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDeviceSettingType.FormattingEnabled = true;
            this.CmbDeviceSettingType.Location = new System.Drawing.Point(204, 46);
            this.CmbDeviceSettingType.Name = "CmbDeviceSettingType";
            this.CmbDeviceSettingType.Size = new System.Drawing.Size(69, 20);
            this.CmbDeviceSettingType.TabIndex = 9;
            // 
            // BtnSettingsUpload
            // 
            this.BtnSettingsUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSettingsUpload.Location = new System.Drawing.Point(429, 274);
            this.BtnSettingsUpload.Name = "BtnSettingsUpload";
            this.BtnSettingsUpload.Size = new System.Drawing.Size(118, 27);
            this.BtnSettingsUpload.TabIndex = 17;
            this.BtnSettingsUpload.Text = "設定変更反映";
            this.BtnSettingsUpload.UseVisualStyleBackColor = true;
            this.BtnSettingsUpload.Click += new System.EventHandler(this.BtmUpload_Click);
            // 
            // CmbDeviceSettingMode
            // 
            this.CmbDeviceSettingMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDeviceSettingMode.FormattingEnabled = true;
            this.CmbDeviceSettingMode.Location = new System.Drawing.Point(104, 20);
            this.CmbDeviceSettingMode.Name = "CmbDeviceSettingMode";
            this.CmbDeviceSettingMode.Size = new System.Drawing.Size(169, 20);
            this.CmbDeviceSettingMode.TabIndex = 8;
            this.CmbDeviceSettingMode.SelectedIndexChanged += new System.EventHandler(this.CmbDeviceSettingMode_SelectedIndexChanged);
            // 
            // BtnSettingsDownload
            // 
            this.BtnSettingsDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnSettingsDownload.Location = new System.Drawing.Point(305, 274);
            this.BtnSettingsDownload.Name = "BtnSettingsDownload";
            this.BtnSettingsDownload.Size = new System.Drawing.Size(118, 27);
            this.BtnSettingsDownload.TabIndex = 16;
            this.BtnSettingsDownload.Text = "設定読み出し";
            this.BtnSettingsDownload.UseVisualStyleBackColor = true;
            this.BtnSettingsDownload.Click += new System.EventHandler(this.BtmDownload_Click);
            // 
            // LblDeviceSettingPF
            // 
            this.LblDeviceSettingPF.AutoSize = true;
            this.LblDeviceSettingPF.Location = new System.Drawing.Point(15, 124);
            this.LblDeviceSettingPF.Name = "LblDeviceSettingPF";
            this.LblDeviceSettingPF.Size = new System.Drawing.Size(29, 12);
            this.LblDeviceSettingPF.TabIndex = 4;
            this.LblDeviceSettingPF.Text = "力率";
            // 
            // CmbDeviceSettingMemory
            // 
            this.CmbDeviceSettingMemory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDeviceSettingMemory.FormattingEnabled = true;
            this.CmbDeviceSettingMemory.Location = new System.Drawing.Point(477, 71);
            this.CmbDeviceSettingMemory.Name = "CmbDeviceSettingMemory";
            this.CmbDeviceSettingMemory.Size = new System.Drawing.Size(69, 20);
            this.CmbDeviceSettingMemory.TabIndex = 15;
            this.CmbDeviceSettingMemory.Visible = false;
            // 
            // TxtDeviceSettingPF
            // 
            this.TxtDeviceSettingPF.Location = new System.Drawing.Point(204, 120);
            this.TxtDeviceSettingPF.MaxLength = 4;
            this.TxtDeviceSettingPF.Name = "TxtDeviceSettingPF";
            this.TxtDeviceSettingPF.Size = new System.Drawing.Size(69, 19);
            this.TxtDeviceSettingPF.TabIndex = 12;
            this.TxtDeviceSettingPF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPF_KeyPress);
            this.TxtDeviceSettingPF.Leave += new System.EventHandler(this.TxtDeviceSettingPF_Leave);
            // 
            // CmbDeviceSettingInterval
            // 
            this.CmbDeviceSettingInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDeviceSettingInterval.FormattingEnabled = true;
            this.CmbDeviceSettingInterval.Location = new System.Drawing.Point(477, 21);
            this.CmbDeviceSettingInterval.Name = "CmbDeviceSettingInterval";
            this.CmbDeviceSettingInterval.Size = new System.Drawing.Size(69, 20);
            this.CmbDeviceSettingInterval.TabIndex = 13;
            // 
            // TxtDeviceSettingVoltage
            // 
            this.TxtDeviceSettingVoltage.Location = new System.Drawing.Point(204, 71);
            this.TxtDeviceSettingVoltage.MaxLength = 6;
            this.TxtDeviceSettingVoltage.Name = "TxtDeviceSettingVoltage";
            this.TxtDeviceSettingVoltage.Size = new System.Drawing.Size(69, 19);
            this.TxtDeviceSettingVoltage.TabIndex = 10;
            this.TxtDeviceSettingVoltage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVoltage_KeyPress);
            this.TxtDeviceSettingVoltage.Leave += new System.EventHandler(this.TxtDeviceSettingVoltage_Leave);
            // 
            // LblDeviceSettingLowCut
            // 
            this.LblDeviceSettingLowCut.AutoSize = true;
            this.LblDeviceSettingLowCut.Location = new System.Drawing.Point(288, 49);
            this.LblDeviceSettingLowCut.Name = "LblDeviceSettingLowCut";
            this.LblDeviceSettingLowCut.Size = new System.Drawing.Size(110, 12);
            this.LblDeviceSettingLowCut.TabIndex = 6;
            this.LblDeviceSettingLowCut.Text = "ローカット電流比率(%)";
            // 
            // LblDeviceSettingMode
            // 
            this.LblDeviceSettingMode.AutoSize = true;
            this.LblDeviceSettingMode.Location = new System.Drawing.Point(15, 24);
            this.LblDeviceSettingMode.Name = "LblDeviceSettingMode";
            this.LblDeviceSettingMode.Size = new System.Drawing.Size(57, 12);
            this.LblDeviceSettingMode.TabIndex = 0;
            this.LblDeviceSettingMode.Text = "動作モード";
            // 
            // LblDeviceSettingVoltage
            // 
            this.LblDeviceSettingVoltage.AutoSize = true;
            this.LblDeviceSettingVoltage.Location = new System.Drawing.Point(15, 74);
            this.LblDeviceSettingVoltage.Name = "LblDeviceSettingVoltage";
            this.LblDeviceSettingVoltage.Size = new System.Drawing.Size(45, 12);
            this.LblDeviceSettingVoltage.TabIndex = 2;
            this.LblDeviceSettingVoltage.Text = "電圧(V)";
            // 
            // LblDeviceSettingInterval
            // 
            this.LblDeviceSettingInterval.AutoSize = true;
            this.LblDeviceSettingInterval.Location = new System.Drawing.Point(288, 24);
            this.LblDeviceSettingInterval.Name = "LblDeviceSettingInterval";
            this.LblDeviceSettingInterval.Size = new System.Drawing.Size(79, 12);
            this.LblDeviceSettingInterval.TabIndex = 5;
            this.LblDeviceSettingInterval.Text = "記録間隔(sec)";
            // 
            // LblDeviceSettingFreq
            // 
            this.LblDeviceSettingFreq.AutoSize = true;
            this.LblDeviceSettingFreq.Location = new System.Drawing.Point(15, 99);
            this.LblDeviceSettingFreq.Name = "LblDeviceSettingFreq";
            this.LblDeviceSettingFreq.Size = new System.Drawing.Size(62, 12);
            this.LblDeviceSettingFreq.TabIndex = 3;
            this.LblDeviceSettingFreq.Text = "周波数(Hz)";
            // 
            // LblDeviceSettingType
            // 
            this.LblDeviceSettingType.AutoSize = true;
            this.LblDeviceSettingType.Location = new System.Drawing.Point(15, 49);
            this.LblDeviceSettingType.Name = "LblDeviceSettingType";
            this.LblDeviceSettingType.Size = new System.Drawing.Size(53, 12);
            this.LblDeviceSettingType.TabIndex = 1;
            this.LblDeviceSettingType.Text = "適用回路";
            // 
            // TxtDeviceSettingLowCut
            // 
            this.TxtDeviceSettingLowCut.Location = new System.Drawing.Point(477, 46);
            this.TxtDeviceSettingLowCut.MaxLength = 4;
            this.TxtDeviceSettingLowCut.Name = "TxtDeviceSettingLowCut";
            this.TxtDeviceSettingLowCut.Size = new System.Drawing.Size(69, 19);
            this.TxtDeviceSettingLowCut.TabIndex = 14;
            this.TxtDeviceSettingLowCut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtDeviceSettingLowCut_KeyPress);
            this.TxtDeviceSettingLowCut.Leave += new System.EventHandler(this.TxtDeviceSettingLowCut_Leave);
            // 
            // GrpBxDeviceData
            // 
            this.GrpBxDeviceData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrpBxDeviceData.Controls.Add(this.BntImageFileToFile);
            this.GrpBxDeviceData.Controls.Add(this.BntPrintToFile);
            this.GrpBxDeviceData.Controls.Add(this.BntSaveToFile);
            this.GrpBxDeviceData.Controls.Add(this.BtnFileOpen);
            this.GrpBxDeviceData.Controls.Add(this.GrpBxMeasurementParamaters);
            this.GrpBxDeviceData.Controls.Add(this.ChtDeviceData);
            this.GrpBxDeviceData.Location = new System.Drawing.Point(1, -3);
            this.GrpBxDeviceData.Name = "GrpBxDeviceData";
            this.GrpBxDeviceData.Size = new System.Drawing.Size(554, 306);
            this.GrpBxDeviceData.TabIndex = 0;
            this.GrpBxDeviceData.TabStop = false;
            // 
            // BntImageFileToFile
            // 
            this.BntImageFileToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BntImageFileToFile.Enabled = false;
            this.BntImageFileToFile.Location = new System.Drawing.Point(467, 257);
            this.BntImageFileToFile.Name = "BntImageFileToFile";
            this.BntImageFileToFile.Size = new System.Drawing.Size(81, 32);
            this.BntImageFileToFile.TabIndex = 16;
            this.BntImageFileToFile.Text = "レポート保存";
            this.BntImageFileToFile.UseVisualStyleBackColor = true;
            this.BntImageFileToFile.Click += new System.EventHandler(this.BntImageFileToFile_Click);
            // 
            // BntPrintToFile
            // 
            this.BntPrintToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BntPrintToFile.Enabled = false;
            this.BntPrintToFile.Location = new System.Drawing.Point(287, 257);
            this.BntPrintToFile.Name = "BntPrintToFile";
            this.BntPrintToFile.Size = new System.Drawing.Size(81, 32);
            this.BntPrintToFile.TabIndex = 0;
            this.BntPrintToFile.Text = "印刷";
            this.BntPrintToFile.UseVisualStyleBackColor = true;
            this.BntPrintToFile.Visible = false;
            this.BntPrintToFile.Click += new System.EventHandler(this.BntPrintToFile_Click);
            // 
            // BntSaveToFile
            // 
            this.BntSaveToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BntSaveToFile.Enabled = false;
            this.BntSaveToFile.Location = new System.Drawing.Point(467, 14);
            this.BntSaveToFile.Name = "BntSaveToFile";
            this.BntSaveToFile.Size = new System.Drawing.Size(81, 32);
            this.BntSaveToFile.TabIndex = 2;
            this.BntSaveToFile.Text = "保存";
            this.BntSaveToFile.UseVisualStyleBackColor = true;
            this.BntSaveToFile.Click += new System.EventHandler(this.BntSaveToFile_Click);
            // 
            // BtnFileOpen
            // 
            this.BtnFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnFileOpen.Location = new System.Drawing.Point(380, 14);
            this.BtnFileOpen.Name = "BtnFileOpen";
            this.BtnFileOpen.Size = new System.Drawing.Size(81, 32);
            this.BtnFileOpen.TabIndex = 1;
            this.BtnFileOpen.Text = "開く";
            this.BtnFileOpen.UseVisualStyleBackColor = true;
            this.BtnFileOpen.Click += new System.EventHandler(this.BtnFileOpen_Click);
            // 
            // GrpBxMeasurementParamaters
            // 
            this.GrpBxMeasurementParamaters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamsFreqValue);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblDataCount);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblDataCountString);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblEndDateTimeValue);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblEndDateTime);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblBeginDateTimeValue);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblBeginDateTime);
            this.GrpBxMeasurementParamaters.Controls.Add(this.CmbMeasurementParamsType);
            this.GrpBxMeasurementParamaters.Controls.Add(this.CmbMeasurementParamsMode);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamsPF);
            this.GrpBxMeasurementParamaters.Controls.Add(this.TxtMeasurementParamsPF);
            this.GrpBxMeasurementParamaters.Controls.Add(this.TxtMeasurementParamsVoltage);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamatersMode);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamsVoltage);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamsFreq);
            this.GrpBxMeasurementParamaters.Controls.Add(this.LblMeasurementParamsType);
            this.GrpBxMeasurementParamaters.Location = new System.Drawing.Point(283, 51);
            this.GrpBxMeasurementParamaters.Name = "GrpBxMeasurementParamaters";
            this.GrpBxMeasurementParamaters.Size = new System.Drawing.Size(265, 187);
            this.GrpBxMeasurementParamaters.TabIndex = 3;
            this.GrpBxMeasurementParamaters.TabStop = false;
            this.GrpBxMeasurementParamaters.Text = "計測パラメータ";
            // 
            // LblMeasurementParamsFreqValue
            // 
            this.LblMeasurementParamsFreqValue.AutoSize = true;
            this.LblMeasurementParamsFreqValue.Location = new System.Drawing.Point(215, 95);
            this.LblMeasurementParamsFreqValue.Name = "LblMeasurementParamsFreqValue";
            this.LblMeasurementParamsFreqValue.Size = new System.Drawing.Size(41, 12);
            this.LblMeasurementParamsFreqValue.TabIndex = 5;
            this.LblMeasurementParamsFreqValue.Text = "------";
            // 
            // LblDataCount
            // 
            this.LblDataCount.AutoSize = true;
            this.LblDataCount.Location = new System.Drawing.Point(216, 161);
            this.LblDataCount.Name = "LblDataCount";
            this.LblDataCount.Size = new System.Drawing.Size(41, 12);
            this.LblDataCount.TabIndex = 11;
            this.LblDataCount.Text = "------";
            // 
            // LblDataCountString
            // 
            this.LblDataCountString.AutoSize = true;
            this.LblDataCountString.Location = new System.Drawing.Point(48, 161);
            this.LblDataCountString.Name = "LblDataCountString";
            this.LblDataCountString.Size = new System.Drawing.Size(45, 12);
            this.LblDataCountString.TabIndex = 8;
            this.LblDataCountString.Text = "データ数";
            // 
            // LblEndDateTimeValue
            // 
            this.LblEndDateTimeValue.AutoSize = true;
            this.LblEndDateTimeValue.Location = new System.Drawing.Point(148, 144);
            this.LblEndDateTimeValue.Name = "LblEndDateTimeValue";
            this.LblEndDateTimeValue.Size = new System.Drawing.Size(109, 12);
            this.LblEndDateTimeValue.TabIndex = 10;
            this.LblEndDateTimeValue.Text = "----/--/-- --:--:--";
            // 
            // LblEndDateTime
            // 
            this.LblEndDateTime.AutoSize = true;
            this.LblEndDateTime.Location = new System.Drawing.Point(48, 144);
            this.LblEndDateTime.Name = "LblEndDateTime";
            this.LblEndDateTime.Size = new System.Drawing.Size(77, 12);
            this.LblEndDateTime.TabIndex = 7;
            this.LblEndDateTime.Text = "計測終了日時";
            // 
            // LblBeginDateTimeValue
            // 
            this.LblBeginDateTimeValue.AutoSize = true;
            this.LblBeginDateTimeValue.Location = new System.Drawing.Point(148, 127);
            this.LblBeginDateTimeValue.Name = "LblBeginDateTimeValue";
            this.LblBeginDateTimeValue.Size = new System.Drawing.Size(109, 12);
            this.LblBeginDateTimeValue.TabIndex = 9;
            this.LblBeginDateTimeValue.Text = "----/--/-- --:--:--";
            // 
            // LblBeginDateTime
            // 
            this.LblBeginDateTime.AutoSize = true;
            this.LblBeginDateTime.Location = new System.Drawing.Point(48, 127);
            this.LblBeginDateTime.Name = "LblBeginDateTime";
            this.LblBeginDateTime.Size = new System.Drawing.Size(77, 12);
            this.LblBeginDateTime.TabIndex = 6;
            this.LblBeginDateTime.Text = "計測開始日時";
            // 
            // CmbMeasurementParamsType
            // 
            this.CmbMeasurementParamsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbMeasurementParamsType.FormattingEnabled = true;
            this.CmbMeasurementParamsType.Location = new System.Drawing.Point(187, 15);
            this.CmbMeasurementParamsType.Name = "CmbMeasurementParamsType";
            this.CmbMeasurementParamsType.Size = new System.Drawing.Size(69, 20);
            this.CmbMeasurementParamsType.TabIndex = 13;
            this.CmbMeasurementParamsType.SelectedIndexChanged += new System.EventHandler(this.CmbMeasurementParamsType_SelectedIndexChanged);
            // 
            // CmbMeasurementParamsMode
            // 
            this.CmbMeasurementParamsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbMeasurementParamsMode.FormattingEnabled = true;
            this.CmbMeasurementParamsMode.Location = new System.Drawing.Point(150, 110);
            this.CmbMeasurementParamsMode.Name = "CmbMeasurementParamsMode";
            this.CmbMeasurementParamsMode.Size = new System.Drawing.Size(106, 20);
            this.CmbMeasurementParamsMode.TabIndex = 12;
            this.CmbMeasurementParamsMode.SelectedIndexChanged += new System.EventHandler(this.CmbMeasurementParamsMode_SelectedIndexChanged);
            // 
            // LblMeasurementParamsPF
            // 
            this.LblMeasurementParamsPF.AutoSize = true;
            this.LblMeasurementParamsPF.Location = new System.Drawing.Point(23, 70);
            this.LblMeasurementParamsPF.Name = "LblMeasurementParamsPF";
            this.LblMeasurementParamsPF.Size = new System.Drawing.Size(29, 12);
            this.LblMeasurementParamsPF.TabIndex = 3;
            this.LblMeasurementParamsPF.Text = "力率";
            // 
            // TxtMeasurementParamsPF
            // 
            this.TxtMeasurementParamsPF.Location = new System.Drawing.Point(187, 67);
            this.TxtMeasurementParamsPF.MaxLength = 4;
            this.TxtMeasurementParamsPF.Name = "TxtMeasurementParamsPF";
            this.TxtMeasurementParamsPF.Size = new System.Drawing.Size(69, 19);
            this.TxtMeasurementParamsPF.TabIndex = 15;
            this.TxtMeasurementParamsPF.Enter += new System.EventHandler(this.TxtMeasurementParamsPF_Enter);
            this.TxtMeasurementParamsPF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPF_KeyPress);
            this.TxtMeasurementParamsPF.Leave += new System.EventHandler(this.TxtMeasurementParamsPF_Leave);
            // 
            // TxtMeasurementParamsVoltage
            // 
            this.TxtMeasurementParamsVoltage.Location = new System.Drawing.Point(187, 41);
            this.TxtMeasurementParamsVoltage.MaxLength = 6;
            this.TxtMeasurementParamsVoltage.Name = "TxtMeasurementParamsVoltage";
            this.TxtMeasurementParamsVoltage.Size = new System.Drawing.Size(69, 19);
            this.TxtMeasurementParamsVoltage.TabIndex = 14;
            this.TxtMeasurementParamsVoltage.Enter += new System.EventHandler(this.TxtMeasurementParamsVoltage_Enter);
            this.TxtMeasurementParamsVoltage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVoltage_KeyPress);
            this.TxtMeasurementParamsVoltage.Leave += new System.EventHandler(this.TxtMeasurementParamsVoltage_Leave);
            // 
            // LblMeasurementParamatersMode
            // 
            this.LblMeasurementParamatersMode.AutoSize = true;
            this.LblMeasurementParamatersMode.Location = new System.Drawing.Point(23, 113);
            this.LblMeasurementParamatersMode.Name = "LblMeasurementParamatersMode";
            this.LblMeasurementParamatersMode.Size = new System.Drawing.Size(57, 12);
            this.LblMeasurementParamatersMode.TabIndex = 0;
            this.LblMeasurementParamatersMode.Text = "動作モード";
            this.LblMeasurementParamatersMode.Visible = false;
            // 
            // LblMeasurementParamsVoltage
            // 
            this.LblMeasurementParamsVoltage.AutoSize = true;
            this.LblMeasurementParamsVoltage.Location = new System.Drawing.Point(23, 44);
            this.LblMeasurementParamsVoltage.Name = "LblMeasurementParamsVoltage";
            this.LblMeasurementParamsVoltage.Size = new System.Drawing.Size(45, 12);
            this.LblMeasurementParamsVoltage.TabIndex = 2;
            this.LblMeasurementParamsVoltage.Text = "電圧(V)";
            // 
            // LblMeasurementParamsFreq
            // 
            this.LblMeasurementParamsFreq.AutoSize = true;
            this.LblMeasurementParamsFreq.Location = new System.Drawing.Point(23, 95);
            this.LblMeasurementParamsFreq.Name = "LblMeasurementParamsFreq";
            this.LblMeasurementParamsFreq.Size = new System.Drawing.Size(62, 12);
            this.LblMeasurementParamsFreq.TabIndex = 4;
            this.LblMeasurementParamsFreq.Text = "周波数(Hz)";
            // 
            // LblMeasurementParamsType
            // 
            this.LblMeasurementParamsType.AutoSize = true;
            this.LblMeasurementParamsType.Location = new System.Drawing.Point(23, 18);
            this.LblMeasurementParamsType.Name = "LblMeasurementParamsType";
            this.LblMeasurementParamsType.Size = new System.Drawing.Size(53, 12);
            this.LblMeasurementParamsType.TabIndex = 1;
            this.LblMeasurementParamsType.Text = "適用回路";
            // 
            // ChtDeviceData
            // 
            this.ChtDeviceData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisX.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Format = "HH:mm:ss";
            chartArea1.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.ScrollBar.BackColor = System.Drawing.Color.Silver;
            chartArea1.AxisX.ScrollBar.ButtonColor = System.Drawing.Color.Gray;
            chartArea1.AxisX.ScrollBar.ButtonStyle = System.Windows.Forms.DataVisualization.Charting.ScrollBarButtonStyles.SmallScroll;
            chartArea1.AxisX.ScrollBar.IsPositionedInside = false;
            chartArea1.AxisX.ScrollBar.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisX.ScrollBar.Size = 18D;
            chartArea1.AxisX2.MajorGrid.Enabled = false;
            chartArea1.AxisY.Interval = 1D;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.CursorX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.Name = "ChtAreaDeviceData";
            this.ChtDeviceData.ChartAreas.Add(chartArea1);
            this.ChtDeviceData.Location = new System.Drawing.Point(2, 10);
            this.ChtDeviceData.Name = "ChtDeviceData";
            this.ChtDeviceData.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.SemiTransparent;
            series1.ChartArea = "ChtAreaDeviceData";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Color = System.Drawing.Color.Blue;
            series1.Name = "瞬時電力値(kW)";
            dataPoint1.IsEmpty = true;
            series1.Points.Add(dataPoint1);
            this.ChtDeviceData.Series.Add(series1);
            this.ChtDeviceData.Size = new System.Drawing.Size(275, 286);
            this.ChtDeviceData.TabIndex = 0;
            this.ChtDeviceData.TabStop = false;
            this.ChtDeviceData.Text = "計測データグラフ";
            this.ChtDeviceData.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChtDeviceData_MouseClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 407);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(571, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // TabCtlDataView
            // 
            this.TabCtlDataView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabCtlDataView.Controls.Add(this.TabPgDataGet);
            this.TabCtlDataView.Controls.Add(this.TabPgDeviceSettings);
            this.TabCtlDataView.Controls.Add(this.TabPgDataView);
            this.TabCtlDataView.Location = new System.Drawing.Point(0, 56);
            this.TabCtlDataView.Name = "TabCtlDataView";
            this.TabCtlDataView.SelectedIndex = 0;
            this.TabCtlDataView.Size = new System.Drawing.Size(566, 341);
            this.TabCtlDataView.TabIndex = 3;
            // 
            // TabPgDataGet
            // 
            this.TabPgDataGet.Controls.Add(this.groupBox4);
            this.TabPgDataGet.Location = new System.Drawing.Point(4, 22);
            this.TabPgDataGet.Name = "TabPgDataGet";
            this.TabPgDataGet.Padding = new System.Windows.Forms.Padding(3);
            this.TabPgDataGet.Size = new System.Drawing.Size(558, 315);
            this.TabPgDataGet.TabIndex = 0;
            this.TabPgDataGet.Text = "データ取込み";
            this.TabPgDataGet.UseVisualStyleBackColor = true;
            // 
            // TabPgDeviceSettings
            // 
            this.TabPgDeviceSettings.Controls.Add(this.GrpBxDeviceSettings);
            this.TabPgDeviceSettings.Location = new System.Drawing.Point(4, 22);
            this.TabPgDeviceSettings.Name = "TabPgDeviceSettings";
            this.TabPgDeviceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TabPgDeviceSettings.Size = new System.Drawing.Size(558, 315);
            this.TabPgDeviceSettings.TabIndex = 1;
            this.TabPgDeviceSettings.Text = "機器設定";
            this.TabPgDeviceSettings.UseVisualStyleBackColor = true;
            // 
            // TabPgDataView
            // 
            this.TabPgDataView.Controls.Add(this.GrpBxDeviceData);
            this.TabPgDataView.Location = new System.Drawing.Point(4, 22);
            this.TabPgDataView.Name = "TabPgDataView";
            this.TabPgDataView.Padding = new System.Windows.Forms.Padding(3);
            this.TabPgDataView.Size = new System.Drawing.Size(558, 315);
            this.TabPgDataView.TabIndex = 2;
            this.TabPgDataView.Text = "データ閲覧/修正";
            this.TabPgDataView.UseVisualStyleBackColor = true;
            // 
            // LblBatteryRemainder
            // 
            this.LblBatteryRemainder.AutoSize = true;
            this.LblBatteryRemainder.Location = new System.Drawing.Point(253, 32);
            this.LblBatteryRemainder.Name = "LblBatteryRemainder";
            this.LblBatteryRemainder.Size = new System.Drawing.Size(53, 12);
            this.LblBatteryRemainder.TabIndex = 0;
            this.LblBatteryRemainder.Text = "電池残量";
            // 
            // TxtBatteryRemainder
            // 
            this.TxtBatteryRemainder.Location = new System.Drawing.Point(311, 29);
            this.TxtBatteryRemainder.Name = "TxtBatteryRemainder";
            this.TxtBatteryRemainder.ReadOnly = true;
            this.TxtBatteryRemainder.Size = new System.Drawing.Size(68, 19);
            this.TxtBatteryRemainder.TabIndex = 2;
            this.TxtBatteryRemainder.TabStop = false;
            this.TxtBatteryRemainder.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // IconCLUManager
            // 
            this.IconCLUManager.ContextMenuStrip = this.MenuCLUManager;
            this.IconCLUManager.Icon = ((System.Drawing.Icon)(resources.GetObject("IconCLUManager.Icon")));
            this.IconCLUManager.Text = "Clamp Logger Utility";
            this.IconCLUManager.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // MenuCLUManager
            // 
            this.MenuCLUManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c_OpenToolStripMenuItem,
            this.c_CloseToolStripMenuItem});
            this.MenuCLUManager.Name = "contextMenuStrip1";
            this.MenuCLUManager.Size = new System.Drawing.Size(99, 48);
            // 
            // c_OpenToolStripMenuItem
            // 
            this.c_OpenToolStripMenuItem.Name = "c_OpenToolStripMenuItem";
            this.c_OpenToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.c_OpenToolStripMenuItem.Text = "開く";
            this.c_OpenToolStripMenuItem.Click += new System.EventHandler(this.c_OpenToolStripMenuItem_Click);
            // 
            // c_CloseToolStripMenuItem
            // 
            this.c_CloseToolStripMenuItem.Name = "c_CloseToolStripMenuItem";
            this.c_CloseToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.c_CloseToolStripMenuItem.Text = "終了";
            this.c_CloseToolStripMenuItem.Click += new System.EventHandler(this.c_CloseToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // PrBarDispData
            // 
            this.PrBarDispData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PrBarDispData.Location = new System.Drawing.Point(0, 398);
            this.PrBarDispData.Name = "PrBarDispData";
            this.PrBarDispData.Size = new System.Drawing.Size(565, 20);
            this.PrBarDispData.TabIndex = 9;
            // 
            // LblDeviceName
            // 
            this.LblDeviceName.AutoSize = true;
            this.LblDeviceName.Location = new System.Drawing.Point(6, 10);
            this.LblDeviceName.Name = "LblDeviceName";
            this.LblDeviceName.Size = new System.Drawing.Size(41, 12);
            this.LblDeviceName.TabIndex = 10;
            this.LblDeviceName.Text = "機器名";
            // 
            // TxtDeviceName
            // 
            this.TxtDeviceName.Location = new System.Drawing.Point(61, 7);
            this.TxtDeviceName.Name = "TxtDeviceName";
            this.TxtDeviceName.ReadOnly = true;
            this.TxtDeviceName.Size = new System.Drawing.Size(133, 19);
            this.TxtDeviceName.TabIndex = 11;
            this.TxtDeviceName.TabStop = false;
            // 
            // SimpleErectricPowerChecker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 429);
            this.Controls.Add(this.TxtDeviceName);
            this.Controls.Add(this.LblDeviceName);
            this.Controls.Add(this.PrBarDispData);
            this.Controls.Add(this.BtnSetDateTime);
            this.Controls.Add(this.TxtDateTime);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.TxtBatteryRemainder);
            this.Controls.Add(this.TabCtlDataView);
            this.Controls.Add(this.LblDateTime);
            this.Controls.Add(this.TxtSerialNo);
            this.Controls.Add(this.LblBatteryRemainder);
            this.Controls.Add(this.LblSerialNo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(579, 410);
            this.Name = "SimpleErectricPowerChecker";
            this.Text = "Clamp Logger Utility";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleErectricPowerChecker_FormClosing);
            this.Load += new System.EventHandler(this.SimpleErectricPowerChecker_Load);
            this.Shown += new System.EventHandler(this.SimpleErectricPowerChecker_Shown);
            this.Resize += new System.EventHandler(this.SimpleErectricPowerChecker_Resize);
            this.groupBox4.ResumeLayout(false);
            this.GrpBxDeviceSettings.ResumeLayout(false);
            this.GrpBxDeviceSettings.PerformLayout();
            this.GrpBxDeviceSettingZeroAdj.ResumeLayout(false);
            this.GrpBxDeviceSettingZeroAdj.PerformLayout();
            this.GrpBxDeviceData.ResumeLayout(false);
            this.GrpBxMeasurementParamaters.ResumeLayout(false);
            this.GrpBxMeasurementParamaters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChtDeviceData)).EndInit();
            this.TabCtlDataView.ResumeLayout(false);
            this.TabPgDataGet.ResumeLayout(false);
            this.TabPgDeviceSettings.ResumeLayout(false);
            this.TabPgDataView.ResumeLayout(false);
            this.MenuCLUManager.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
