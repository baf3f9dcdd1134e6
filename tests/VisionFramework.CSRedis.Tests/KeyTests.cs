/*
 * Checks the key provider's exists, rename, expire, TTL, pattern search and delete calls against
 * keys written through the string provider.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class KeyTests
    {
        private readonly Interface.IKeyProvider _keys = Redis.Factory().CreateKeyProvider();
        private readonly Interface.IStringProvider _strings = Redis.Factory().CreateStringProvider();

        [Fact]
        public void ExistsRenameExpireSearchAndDelete()
        {
            var prefix = Redis.Key("keys");
            foreach (var name in new[] { "a", "b", "c" }) _strings.StringSet($"{prefix}:{name}", name);

            Assert.True(_keys.KeyExists($"{prefix}:a"));
            Assert.True(_keys.KeyRename($"{prefix}:a", $"{prefix}:a2"));
            Assert.True(_keys.KeyExists($"{prefix}:a2"));
            Assert.False(_keys.KeyExists($"{prefix}:a"));

            Assert.True(_keys.KeyExpire($"{prefix}:a2", TimeSpan.FromSeconds(100)));
            // KeyLastTime gives the remaining seconds, so right after a 100-second expiry it lies
            // between 1 and 100.
            Assert.InRange(_keys.KeyLastTime($"{prefix}:a2"), 1, 100);
            // The test puts InstanceName into the pattern itself; the pattern matches a2, b and c.
            Assert.Equal(3, _keys.Keys($"{Redis.InstanceName}{prefix}:*").Count);

            Assert.True(_keys.KeyDelete($"{prefix}:a2"));
            Assert.Equal(2, _keys.KeyDelete(new List<string> { $"{prefix}:b", $"{prefix}:c" }));
            Assert.False(_keys.KeyExists($"{prefix}:b"));
        }

        [Fact]
        public void ExpireWithoutExpiryIsFalse()
        {
            var key = Redis.Key("keys");
            _strings.StringSet(key, "v");
            // Without a span the expire call returns false and the key keeps no expiry, which
            // KeyLastTime reports as -1.
            Assert.False(_keys.KeyExpire(key));
            Assert.Equal(-1, _keys.KeyLastTime(key));
        }
    }
}
