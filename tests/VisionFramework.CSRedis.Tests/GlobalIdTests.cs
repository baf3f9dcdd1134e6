/*
 * Checks the global id format: the server's Unix seconds followed by a zero-padded counter that
 * rises by the step on each call.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class GlobalIdTests
    {
        private readonly Provider.RedisProviderFactory _factory = Redis.Factory();

        /// <summary>
        /// Reads the server's clock with TIME, so the id's time part is compared with the server
        /// and not the local machine.
        /// </summary>
        private static long ServerSeconds() =>
            new DateTimeOffset(Redis.Plain().NodesServerManager.Time().First().Item2).ToUnixTimeSeconds();

        [Fact]
        public void IdsAreServerSecondsThenConsecutivePaddedCounters()
        {
            var key = Redis.Key("gid");
            var before = ServerSeconds();
            var first = _factory.CreateGlobalId(key, TimeSpan.FromMinutes(1), 1, 8);
            var second = _factory.CreateGlobalId(key, TimeSpan.FromMinutes(1), 1, 8);
            var after = ServerSeconds();

            Assert.Equal("00000001", first[^8..]);
            Assert.Equal("00000002", second[^8..]);
            Assert.InRange(long.Parse(first[..^8]), before, after);
            Assert.InRange(long.Parse(second[..^8]), before, after);
        }

        [Fact]
        public void CounterStartsAgainOncePast10000()
        {
            var key = Redis.Key("gid");
            // A counter pushed past 10000 starts again: the next call with step 1 ends in 000001
            // rather than 10002.
            Assert.EndsWith("10001", _factory.CreateGlobalId(key, TimeSpan.FromMinutes(1), 10001));
            Assert.EndsWith("000001", _factory.CreateGlobalId(key, TimeSpan.FromMinutes(1), 1));
        }
    }
}
