/*
 * Checks the sorted set provider's adds, ranks, paged ranges, scores, lengths and removes, plus
 * score encryption and value conversion.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class ZSetTests
    {
        private readonly Interface.IZSetProvider _zset = Redis.Factory().CreateZSetProvider();

        [Fact]
        public async Task AddRankRangeScoreLengthAndRemove()
        {
            var key = Redis.Key("zset");
            Assert.Equal(1, _zset.SortedSetAdd(key, "b", 5));
            // The scores give the ascending order a 1, b 5, d 8, c 12; the tuple add returns 3 new
            // members.
            Assert.Equal(3, _zset.SortedSetAdd(key, (1m, "a"), (12m, "c"), (8m, "d")));

            Assert.Equal(0, _zset.SortedSetRank(key, "a"));
            Assert.Equal(0, _zset.RevSortedSetRank(key, "c"));
            Assert.Equal(new[] { "a", "b", "d", "c" }, _zset.SortedSetRangeByRank<string>(key));
            Assert.Equal(new[] { "c", "d", "b", "a" }, _zset.RevSortedSetRangeByRank<string>(key));

            // Pages are ranks in score order, whatever the scores are.
            Assert.Equal(new[] { "d", "c" }, _zset.SortedSetRangByScore<string>(key, 2, 2));
            // Page 2 of size 2 ascending is ranks 2 and 3, d and c; page 1 descending is c and d,
            // and page 2 descending below is b and a.
            Assert.Equal(new[] { "c", "d" }, _zset.RevSortedSetRangByScore<string>(key, 1, 2));
            Assert.Equal(new[] { "b", "a" }, await _zset.RevSortedSetRangByScoreAsync(key, 2, 2));

            Assert.Equal(12m, _zset.GetSortSetScore(key, "c"));
            Assert.Equal(4, _zset.SortedSetLength(key));
            // Scores 5 to 10 include both ends, taking b at 5 and d at 8.
            Assert.Equal(2, _zset.SortedSetLengthByScore(key, 5, 10));

            Assert.Equal(1, _zset.SortedSetRemove<string>(key, "a"));
            Assert.True(await _zset.SortedSetRemoveAsync(key, "b"));
            // b is already gone, so the second remove returns false, leaving c and d.
            Assert.False(await _zset.SortedSetRemoveAsync(key, "b"));
            Assert.Equal(2, await _zset.SortedSetLengthAsync(key));
        }

        [Fact]
        public void EncryptedScoreSurvivesTheServerAndDecryptsToTheScoreInItsIntegerPart()
        {
            // Only the integer part of the decrypted value is the score.
            Assert.Equal(3m, Math.Truncate(_zset.DecryptScore(_zset.EncryptScore(3))));

            // The server keeps scores as doubles: the time digits must not be rounded off.
            var key = Redis.Key("zset");
            var encrypted = _zset.EncryptScore(100);
            _zset.SortedSetAdd(key, "a", encrypted);
            Assert.Equal(encrypted, _zset.GetSortSetScore(key, "a"));
        }

        [Fact]
        public void ValuesThatDoNotConvertAreReportedAndDropped()
        {
            _zset.DoConvert<int>("x", out var converted);
            Assert.False(converted);
            // The x that fails to convert is dropped, keeping 1 and 3 in order.
            Assert.Equal(new[] { 1, 3 }, _zset.ConvertToKeyList<int>(new[] { "1", "x", "3" }));
        }
    }
}
