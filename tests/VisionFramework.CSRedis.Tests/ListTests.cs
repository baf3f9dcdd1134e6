/*
 * Checks pushes and pops at both ends of a list, ranges, removal and length.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class ListTests
    {
        [Fact]
        public async Task PushPopAtBothEndsRangeRemoveAndLength()
        {
            var list = Redis.Factory().CreateListProvider();
            var key = Redis.Key("list");
            list.ListRightPush(key, "b");
            list.ListLeftPush(key, "a");
            list.ListRightPush(key, "c");
            await list.ListRightPushAsync(key, "b");
            // b goes right, a goes left in front of it, then c and b go right, giving a, b, c, b.
            Assert.Equal(new[] { "a", "b", "c", "b" }, list.ListRange<string>(key));

            Assert.Equal("b", list.ListRightPop<string>(key));
            Assert.Equal("a", list.ListLeftPop<string>(key));
            list.ListLeftPush(key, "b");
            // After the two pops and the push the list is b, b, c; removing b drops both copies.
            list.ListRemove(key, "b");
            Assert.Equal(new[] { "c" }, await list.ListRangeAsync<string>(key));
            Assert.Equal(1, list.ListLength(key));
        }
    }
}
