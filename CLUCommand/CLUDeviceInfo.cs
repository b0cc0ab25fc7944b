/*
 * Keeps the device model as one process-wide static value, which CLUCommandIF reads to pick
 * model-specific limits and extra steps. It also maps a model name string to its DeviceKindEnum
 * member.
 */
using System;
using System.IO.Ports;
using Comm;
using CompowayF;
using CompowayF.CompowayCommand;
using CLUCommand;                 
using XModem;

namespace CLUCommand
{
    public static class CLUDeviceInfo
    {
        /// <summary>
        /// 機種名を列挙で指定
        /// </summary>
        /// <remarks></remarks>
        private static DeviceKindEnum mDeviceKind;
        /// <summary>
        ///  機種名を列挙で指定
        /// </summary>
        /// <remarks></remarks>
        public static DeviceKindEnum DeviceKind
        {
            set { mDeviceKind = value; }
            get { return (mDeviceKind); }
        }

        /// <summary>
        /// デバイス名から種別を取得
        /// </summary>
        /// <param name="strDeviceName"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public static DeviceKindEnum GetDeviceStrToKind(string strDeviceName)
        {
            // Hyphens become underscores, so a name such as ZN-DCC11 matches the enum member
            // ZN_DCC11. A null name throws here.
            strDeviceName = strDeviceName.Replace("-", "_");

            DeviceKindEnum DeviceKind = DeviceKindEnum.UNIDENTIFIED;

            // Casts each index 0..count-1 to the enum, so only members whose values lie in that
            // range can match. No match leaves UNIDENTIFIED.
            for (int i = 0; i < System.Enum.GetNames(typeof(DeviceKindEnum)).Length; i++)
            {
                string strEnumName = System.Enum.GetName(typeof(DeviceKindEnum), (DeviceKindEnum)i);
                if (strEnumName.Equals(strDeviceName))
                {
                    DeviceKind = (DeviceKindEnum)i;
                    break;
                }
            }
            return DeviceKind;
        }
    }
}
