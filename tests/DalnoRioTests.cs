/*
 * Checks by marshaling that the control report structure packs into a 64-byte report, with the
 * report ID as byte 0 and the 63-byte buffer right after it. It also pins the marshaled size of
 * the value-caps structure and three display-mode byte values.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using DalnoRio;
using Xunit;

namespace FirmwareTools.Tests
{
    public class DalnoRioTests
    {
        [Fact]
        public void Marshaled_layouts_are_the_ones_the_device_expects()
        {
            // Buffer must hold exactly 63 bytes so that 1 ID byte plus 63 data bytes make 64;
            // marking the first and last bytes shows where both ends land.
            var info = new MyHID_Control_Info { ReportID = 0x02, Buffer = new byte[63] };
            info.Buffer[0] = (byte)eUSB_CMD_HID.HIDCMD_FW_Version;
            info.Buffer[62] = 0x7E;

            // Sized from the marshaled layout rather than from Buffer, so the 64 check tests the
            // declared structure.
            byte[] report = new byte[Marshal.SizeOf<MyHID_Control_Info>()];
            IntPtr ptr = Marshal.AllocHGlobal(report.Length);
            try
            {
                Marshal.StructureToPtr(info, ptr, false);
                Marshal.Copy(ptr, report, 0, report.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            Assert.Equal(64, report.Length);
            Assert.Equal(0x02, report[0]);
            // Skip(1) lines report bytes 1 to 63 up with Buffer, so 0x7E must come out at
            // report[63].
            Assert.Equal(info.Buffer, report.Skip(1));
            Assert.Equal(72, Marshal.SizeOf<HIDP_VALUE_CAPS>());
            Assert.Equal(0, (byte)eOLED_DisplayMode.OLEDDM_Off);
            Assert.Equal(8, (byte)eOLED_DisplayMode.OLEDDM_RTC_Calendar);
            Assert.Equal(0x10, (byte)eOLED_DisplayMode.OLEDDM_GIF_Animation);
        }
    }
}
