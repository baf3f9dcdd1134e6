/*
 * Checks the string provider's set conditions, batch calls, typed reads, counters, and when the
 * timed increment sets an expiry.
 */
using VeldeNex.Redis.Provider;
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class StringTests
    {
        private readonly Interface.IStringProvider _strings = Redis.Factory().CreateStringProvider();
        private readonly Interface.IKeyProvider _keys = Redis.Factory().CreateKeyProvider();

        [Fact]
        public async Task SetGetAndCount()
        {
            var key = Redis.Key("str");
            Assert.True(_strings.StringSet(key, "v1", TimeSpan.FromSeconds(100), When.NotExists));
            // The key exists now, so the NX set fails and the value stays v1.
            Assert.False(_strings.StringSet(key, "v2", null, When.NotExists));
            Assert.Equal("v1", _strings.StringGet(key));
            Assert.InRange(_keys.KeyLastTime(key), 1, 100);

            var other = Redis.Key("str");
            Assert.True(_strings.StringSet(new List<KeyValuePair<string, string>> { new(key, "a"), new(other, "7") }));
            Assert.Equal(new[] { "a", "7", null }, _strings.StringGet(new List<string> { key, other, Redis.Key("none") }));
            Assert.Equal(7, _strings.StringGet<int>(other));

            // The counter runs 7 + 3 = 10, then 10 - 2 = 8, then 8 + 1 = 9, with When.Always also
            // setting the 50-second expiry.
            Assert.Equal(10, _strings.StringIncrement(other, 3));
            Assert.Equal(8, _strings.StringDecrement(other, 2));
            Assert.Equal(9, await _strings.StringIncrementAsync(other, 1, TimeSpan.FromSeconds(50)));
            Assert.InRange(_keys.KeyLastTime(other), 1, 50);
        }

        [Fact]
        public async Task IncrementWithSpanSetsExpiryOnlyUnderItsWhen()
        {
            var created = Redis.Key("cnt");
            // Exists on an absent key: EXPIRE misses, INCRBY creates the counter at 2, and no
            // expiry is set, so KeyLastTime is -1.
            Assert.Equal(2, await _strings.StringIncrementAsync(created, 2, TimeSpan.FromSeconds(50), When.Exists));
            Assert.Equal(-1, _keys.KeyLastTime(created));
            // NotExists on the existing counter: SET NX is skipped, 2 - 1 = 1, and there is still
            // no expiry.
            Assert.Equal(1, await _strings.StringDecrementAsync(created, 1, TimeSpan.FromSeconds(50), When.NotExists));
            Assert.Equal(-1, _keys.KeyLastTime(created));
            await _strings.StringIncrementAsync(created, 1, TimeSpan.FromSeconds(50), When.Exists);
            Assert.InRange(_keys.KeyLastTime(created), 1, 50);

            var fresh = Redis.Key("cnt");
            // NotExists on a fresh key: SET NX creates 0 with the expiry, then 0 + 5 = 5.
            Assert.Equal(5, await _strings.StringIncrementAsync(fresh, 5, TimeSpan.FromSeconds(50), When.NotExists));
            Assert.InRange(_keys.KeyLastTime(fresh), 1, 50);
        }
    }
}
