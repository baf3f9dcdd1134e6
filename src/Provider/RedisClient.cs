using CSRedis;

namespace VisionFramework.CSRedis.Provider
{
    /// <summary>
    /// Hands the providers their CSRedisClient and holds the global key prefix.
    /// </summary>
    public static class RedisClient
    {
        private static readonly Dictionary<string, CSRedisClient> Clients = new Dictionary<string, CSRedisClient>();

        /// <summary>
        /// The process-wide client that the application sets up with RedisHelper.Initialization.
        /// </summary>
        public static CSRedisClient Instance => RedisHelper.Instance;

        /// <summary>
        /// The global key prefix, set by the factory from InstanceName.
        /// </summary>
        public static string SysCustomKey { get; private set; }

        public static void SetSysCustomKey(string customKey) => SysCustomKey = customKey;

        /// <summary>
        /// One client per connection string and database, kept and reused; a defaultDatabase in
        /// the string wins over dbNum.
        /// </summary>
        public static CSRedisClient GetConnectionMultiplexer(int dbNum, string readWriteHosts)
        {
            var connectionString = readWriteHosts.Contains("defaultDatabase=", StringComparison.OrdinalIgnoreCase)
                ? readWriteHosts
                : $"{readWriteHosts},defaultDatabase={dbNum}";
            lock (Clients)
            {
                if (!Clients.TryGetValue(connectionString, out var client))
                {
                    client = new CSRedisClient(connectionString);
                    Clients[connectionString] = client;
                }
                return client;
            }
        }
    }
}
