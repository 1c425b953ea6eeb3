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
            string[] names = Enum.GetNames<eError_Code>();

            Assert.Equal(Enumerable.Range(1, 6), names.Select(n => (int)Enum.Parse<eError_Code>(n)));
        }
    }
}
