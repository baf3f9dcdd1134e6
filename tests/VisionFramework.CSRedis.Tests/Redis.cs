using CSRedis;
using VisionFramework.CSRedis.Options;
using VisionFramework.CSRedis.Provider;

namespace VisionFramework.CSRedis.Tests
{
    /// <summary>
    /// The factory as a caller builds it, against the server named by REDIS_CONNECTION; every test
    /// shares one InstanceName, since the key prefix is process-wide.
    /// </summary>
    public static class Redis
    {
        public const string InstanceName = "tests:";

        public static readonly string Connection = Environment.GetEnvironmentVariable("REDIS_CONNECTION") ?? "127.0.0.1:6379";

        public static RedisProviderFactory Factory(int database = 0) => new RedisProviderFactory(new RedisCacheOptions
        {
            Configuration = Connection,
            DefaultDatabase = database,
            InstanceName = InstanceName
        });

        /// <summary>
        /// A key of this run's own, so that runs against the same server don't meet.
        /// </summary>
        public static string Key(string name) => $"{name}:{Guid.NewGuid():N}";

        /// <summary>
        /// A plain client on the same server, which sees keys as they are stored.
        /// </summary>
        public static CSRedisClient Plain(int database = 0) => new CSRedisClient($"{Connection},defaultDatabase={database}");
    }
}
