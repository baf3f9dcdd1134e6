/*
 * Checks the hash provider's field writes, reads, counts, increments and deletes on fresh keys.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class HashTests
    {
        private readonly Interface.IHashProvider _hash = Redis.Factory().CreateHashProvider();

        [Fact]
        public void SetGetCountIncrementAndDelete()
        {
            var key = Redis.Key("hash");
            Assert.True(_hash.HashSet(key, "f1", new Model { A = 1 }));
            _hash.HashSet(key, "f2", new Model { A = 2 });
            Assert.Equal(2, _hash.HashGet<Model>(key, "f2").A);
            // Objects are stored as JSON, so the untyped read returns the text {"A":1}.
            Assert.Equal("{\"A\":1}", _hash.HashGet(key, "f1"));
            Assert.True(_hash.HashExists(key, "f1"));
            Assert.Equal(2, _hash.HashCount(key));
            Assert.Equal(new[] { "f1", "f2" }, _hash.HashKeys(key).OrderBy(k => k));
            Assert.Equal(new[] { 1, 2 }, _hash.HashGetList<Model>(key).Select(m => m.A).OrderBy(a => a));

            // An absent field counts from 0: incrementing by 5 gives 5, and decrementing by 2
            // gives 3.
            Assert.Equal(5, _hash.HashIncrement(key, "n", 5));
            Assert.Equal(3, _hash.HashDecrement(key, "n", 2));

            Assert.True(_hash.HashDelete(key, "n"));
            // The list delete returns how many fields it removed: f1 and f2, not none.
            Assert.Equal(2, _hash.HashDelete(key, new List<string> { "f1", "f2", "none" }));
            Assert.Equal(0, _hash.HashCount(key));
        }

        [Fact]
        public void DeletingAnAbsentFieldIsFalse()
        {
            var key = Redis.Key("hash");
            _hash.HashSet(key, "f1", "x");
            // Deleting a field the hash lacks returns false.
            Assert.False(_hash.HashDelete(key, "none"));
        }
    }
}
