/*
 * Defines byte-valued command, display-mode and file-operation codes, plus structs whose fields
 * marshal in declaration order with fixed-length inline arrays. It holds no methods or state.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRio
{
    //  HID Control Data
    public enum eUSB_CMD_HID : byte
    {
        /// <summary>
        /// The enum's underlying type is byte, so each code fits in one byte. The values are not
        /// contiguous: 0x07 is skipped, and the codes jump to 0x10, 0x1F, 0x51 and then 0x6A
        /// through 0x6F.
        /// </summary>
        HIDCMD_Bootloader_Version = 0x01,
        HIDCMD_FW_Version = 0x02,
        HIDCMD_CFG_Version = 0x03,
        HIDCMD_OEM_Bootloader_Info = 0x04,
        HIDCMD_Manuufacturer_String = 0x05,
        HIDCMD_Pruduct_String = 0x06,
        HIDCMD_Product_PN = 0x08,
        HIDCMD_Product_SN = 0x09,
        HIDCMD_Enter_DFU_Mode = 0x10,
        HIDCMD_Disable_Bootloader_WRP = 0x1F,
        HIDCMD_OLED_Setting = 0x51,
        HIDCMD_Disk_Info = 0x6A,
        HIDCMD_File_Select = 0x6B,
        HIDCMD_File_Operaction = 0x6C,
        HIDCMD_Read_File = 0x6D,
        HIDCMD_Write_File = 0x6E,
        HIDCMD_Format_Disk = 0x6F,
    } ;

    /// <summary>
    /// Pack = 1 places each field right after the previous one with no padding bytes between them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HIDP_VALUE_CAPS
    {
        public Int16 UsagePage;
        public byte ReportID;
        public byte IsAlias;
        public ushort BitField;
        public ushort LinkCollection;
        public Int16 LinkUsage;
        public Int16 LinkUsagePage;
        public byte IsRange;
        public byte IsStringRange;
        public byte IsDesignatorRange;
        public byte IsAbsolute;
        public byte HasNull;
        public byte Reserved;
        public Int16 BitSize;
        public Int16 ReportCount;
        /// <summary>
        /// ByValArray with SizeConst 5 marshals Reserved2 inline as five 16-bit values, ten bytes,
        /// rather than as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int16[] Reserved2;
        public Int32 UnitsExp;
        public Int32 Units;
        public Int32 LogicalMin;
        public Int32 LogicalMax;
        public Int32 PhysicalMin;
        public Int32 PhysicalMax;
        public Int16 UsageMin;
        public Int16 UsageMax;
        public Int16 StringMin;
        public Int16 StringMax;
        public Int16 DesignatorMin;
        public Int16 DesignatorMax;
        public Int16 DataIndexMin;
        public Int16 DataIndexMax;
    } ;


    public struct SP_DEVICE_INTERFACE_DATA
    {
        /// <summary>
        /// Without an explicit StructLayout, this struct still marshals sequentially, the C#
        /// default for structs, with default packing.
        /// </summary>
        public Int32 Size;
        public Guid InterfaceClassGuid;
        public Int32 Flags;
        public Int32 Reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct OVERLAPPED
    {
        public UIntPtr Internal;
        public UIntPtr InternalHigh;
        public UInt32 Offset;
        public UInt32 OffsetHigh;
        public IntPtr EventHandle;
    }

    /// <summary>
    /// My Protocol
    /// </summary>
    public struct MyHID_Control_Info
    {
        /// <summary>
        /// The one-byte ReportID followed by the 63-byte inline Buffer marshals to 64 bytes in all.
        /// </summary>
        public byte ReportID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 63)]
        public byte[] Buffer;

    }


    #region Show OLED Flie List

    public enum eOLED_DisplayMode : byte
    {
        OLEDDM_Off = 0x00,
        /// <summary>
        /// Implicit values count up from Off: POST_code is 1, and so on through RTC_Calendar at 8.
        /// GIF_Animation is set explicitly to 0x10, so 9 through 15 have no name.
        /// </summary>
        OLEDDM_POST_code,
        OLEDDM_HWM_Default,
        OLEDDM_HWM_Software,
        OLEDDM_Sowtware_Mode,
        OLEDDM_Animate,
        OLEDDM_Pause,
        OLEDDM_HWM_SW_BigFonts,
        OLEDDM_RTC_Calendar,
        OLEDDM_GIF_Animation = 0x10,
    } ;

    #endregion
    #region File Opration

    public enum eFileOperaction_Code : byte
    {
        FOPC_Reserved = 0x00,
        FOPC_Initialize = 0x01,
        FOPC_Open_File = 0x02,
        FOPC_Delete_File = 0x03,
        FOPC_Create_File = 0x04,
        FOPC_Close_File = 0x05,
        /// <summary>
        /// Exit_FOP takes 0xFF, the largest byte value, apart from the consecutive codes 0x00 to
        /// 0x05.
        /// </summary>
        FOPC_Exit_FOP = 0xFF
    } ;

    #endregion

}
