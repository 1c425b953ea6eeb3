/*
 * Declares byte-backed command codes for flash operations, firmware-update USB requests and HID
 * USB requests, plus int-backed error codes, with no logic of their own.
 */
namespace OEM_ProductInfo_Lock_Tool
{
    public enum ePERATION_CODE : byte
    {
        OPC_Page_Erase = 0x01,
        OPC_Programming = 0x51,
        OPC_Read_Flash_Data = 0x05,
    }

    public enum eUSB_CMD_FWU : byte
    {
        /// <summary>
        /// Shares the value 0x02 with HIDCMD_FW_Version; the two live in separate enum types, so
        /// they only match after a cast to byte.
        /// </summary>
        FWUCMD_FW_Version = 0x02,
        FWUCMD_Flash_Info = 0x0A,
        FWUCMD_Status_Flags = 0x0F,
        FWUCMD_Inialize_FWU = 0x10,
        FWUCMD_Leave_HIDFWU = 0x11,
        FWUCMD_Lock_ProductInfo = 0x12,
        FWUCMD_UnLock_ProductInfo = 0x13,
        FWUCMD_Execute_Action = 0x1F,
        FWUCMD_Set_Address = 0x20,
        FWUCMD_Set_Length = 0x21,
        FWUCMD_Set_Data = 0x22,
        FWUCMD_Get_Data = 0x2A,
        FWUCMD_Debug_Log = 0x7F,
    }

    public enum eUSB_CMD_HID : byte
    {
        HIDCMD_Bootloader_Version = 0x01,
        HIDCMD_FW_Version = 0x02,
        HIDCMD_CFG_Version = 0x03,
        HIDCMD_OEM_String = 0x09,
        HIDCMD_Enter_DFU_Mode = 0x10,
        HIDCMD_Disable_Bootloader_WRP = 0x1F,
    }

    public enum eError_Code : int
    {
        ERR_Argument_Error = 0x01,
        /// <summary>
        /// Members without a value count up from the one above, so this one is 2 and
        /// ERR_WriteFile_Error ends the list at 6.
        /// </summary>
        ERR_Enumerate_Devices_Error,
        ERR_Operation_Mode_Error,
        ERR_DeviceConnection_Error,
        ERR_OpenFile_Error,
        ERR_WriteFile_Error,
    }
}
