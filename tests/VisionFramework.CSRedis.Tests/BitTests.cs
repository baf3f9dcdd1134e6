/*
 * Checks the bit provider's set, get, count and position calls on one fresh key.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class BitTests
    {
        [Fact]
        public void SetGetCountAndPosition()
        {
            var bits = Redis.Factory().CreteBitProvider();
            var key = Redis.Key("bits");
            Assert.False(bits.SetBit(key, 3, true));
            bits.SetBit(key, 9, true);
            Assert.True(bits.GetBit(key, 3));
            Assert.False(bits.GetBit(key, 4));
            Assert.Equal(2, bits.GetBitCount(key, 0, -1));
            // The count range is in bytes: bit 3 sits in byte 0 and bit 9 in byte 1, so byte 1
            // alone holds 1 set bit.
            Assert.Equal(1, bits.GetBitCount(key, 1, 1));
            Assert.Equal(3, bits.GetBitPos(key, true));
            Assert.Equal(0, bits.GetBitPos(key, false));
        }
    }
}
