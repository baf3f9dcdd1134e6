/*
 * Exercises the RedisGetOrCreate, Set and Get<T> extensions on an in-memory IDistributedCache, so
 * no server is needed.
 */
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using VisionFramework.CSRedis.Extent;
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class DistributedCacheTests
    {
        private readonly IDistributedCache _cache = new MemoryDistributedCache(Microsoft.Extensions.Options.Options.Create(new MemoryDistributedCacheOptions()));

        [Fact]
        public async Task GetOrCreateRunsTheHandlerOnceThenReadsBack()
        {
            var span = TimeSpan.FromMinutes(1);
            var calls = 0;
            // The handler counts its runs and checks that the extension passes the span as the
            // sliding expiration.
            Model Handler(DistributedCacheEntryOptions options)
            {
                Assert.Equal(span, options.SlidingExpiration);
                return new Model { A = ++calls };
            }

            Assert.Equal(1, _cache.RedisGetOrCreate("sync", span, Handler).A);
            // The second read finds the cached entry, so the handler doesn't run and A stays 1.
            Assert.Equal(1, _cache.RedisGetOrCreate("sync", span, Handler).A);
            // A different key misses again, so the handler runs a second time and gives 2.
            Assert.Equal(2, (await _cache.RedisGetOrCreateAsync("async", span, o => Task.FromResult(Handler(o)))).A);
            Assert.Equal(2, (await _cache.RedisGetOrCreateAsync("async", span, o => Task.FromResult(Handler(o)))).A);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void SetWithDateThenGet()
        {
            _cache.Set("dated", new Model { A = 4 }, DateTime.Now.AddMinutes(1));
            Assert.Equal(4, _cache.Get<Model>("dated").A);
            // A key never set reads back as null.
            Assert.Null(_cache.Get<Model>("absent"));
        }
    }
}
