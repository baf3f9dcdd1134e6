/*
 * Holds what every Redis provider shares: choosing the client at construction, prefixing keys, and
 * converting values between objects and JSON strings. Subclasses pass their database number and
 * host string to this constructor. In each command they call AddSysCustomKey on the key, then run
 * the command through Do against that one client.
 */
using CSRedis;
using Newtonsoft.Json;
using VisionFramework.CSRedis.Interface;

namespace VisionFramework.CSRedis.Provider
{
    public abstract class BaseProvider : IDisposable
    {

        #region Constructor、Field And Property

        /// <summary>
        /// Shared with every caller: RedisClient.Instance, or the one client RedisClient keeps for
        /// this connection and database, so disposing this provider leaves it open for the others.
        /// </summary>
        internal readonly CSRedisClient _conn;
        private string _host;
        protected string CustomKey;

        protected int DbNum { get; set; }

        public BaseProvider(int dbNum = 0, string readWriteHosts = "")
        {
            DbNum = dbNum;
            _host = readWriteHosts;
            // An empty or whitespace host string selects the default client, whatever dbNum is.
            _conn = string.IsNullOrWhiteSpace(readWriteHosts) ? RedisClient.Instance : RedisClient.GetConnectionMultiplexer(dbNum, readWriteHosts);
        }

        internal string AddSysCustomKey(string oldKey)
        {
            // A null CustomKey falls back to the global prefix; e.g. prefix "app:" and key "user"
            // give "app:user".
            var prefix = CustomKey ?? RedisClient.SysCustomKey;
            return prefix + oldKey;
        }

        internal T Do<T>(Func<CSRedisClient, T> func) => func(_conn);

        public string ConvertJson<T>(T value)
        {
            // Strings pass through as they are, so "abc" is stored as abc without quotes, while
            // any other value becomes JSON text.
            return value is string ? value.ToString() : JsonConvert.SerializeObject(value);
        }

        public T ConvertObj<T>(string value) => JsonConvert.DeserializeObject<T>(value);

        public List<T> ConvertList<T>(string[] values)
        {
            List<T> result = new List<T>();
            foreach (var item in values)
            {
                var model = ConvertObj<T>(item);
                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Copies the list into a new array; an empty list gives an empty array.
        /// </summary>
        protected string[] ConvertRedisKeys(List<string> redisKeys) => redisKeys.Select(redisKey => redisKey).ToArray();

        public DateTime GetServerTime() => _conn.NodesServerManager.Time().FirstOrDefault().Item2;
        

        public void Dispose() { }
    }
    #endregion
}
