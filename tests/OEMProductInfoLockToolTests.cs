/*
 * Pins the lock tool's exit codes: six error values numbered 1 to 6 in this order, and no other
 * enum member.
 */
using System;
using System.Linq;
using OEM_ProductInfo_Lock_Tool;
using Xunit;

namespace FirmwareTools.Tests
{
    public class OEMProductInfoLockToolTests
    {
        [Fact]
        public void Exit_codes_run_one_to_six_in_order_leaving_zero_free()
        {
            eError_Code[] inOrder =
            {
                eError_Code.ERR_Argument_Error,
                eError_Code.ERR_Enumerate_Devices_Error,
                eError_Code.ERR_Operation_Mode_Error,
                eError_Code.ERR_DeviceConnection_Error,
                eError_Code.ERR_OpenFile_Error,
                eError_Code.ERR_WriteFile_Error,
            };

            Assert.Equal(Enumerable.Range(1, 6), inOrder.Select(c => (int)c));
            // A count of six means no seventh member, such as a zero, exists.
            Assert.Equal(6, Enum.GetValues<eError_Code>().Length);
        }
    }
}
