/*
 * Wraps the Redis string commands (set, get, batch set and get, increment, decrement) in sync and
 * async forms. Each method first turns the caller's key into the stored key with AddSysCustomKey.
 * It then hands the command as a lambda to the inherited Do, which supplies the client db.
 * Decrements call the matching increment with the step negated. The timed async increment combines
 * SET NX or EXPIRE with INCRBY to decide when the expiry is applied.
 */
using CSRedis;
using VeldeNex.Redis.Provider;
using VisionFramework.CSRedis.Interface;

namespace VisionFramework.CSRedis.Provider
{
    public class StringProvider : BaseProvider, IStringProvider
    {
        public StringProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts) { }

        /// <summary>
        /// When.Always sends neither NX nor XX.
        /// </summary>
        private static RedisExistence? ToExistence(When when) =>
            when == When.NotExists ? RedisExistence.Nx : when == When.Exists ? RedisExistence.Xx : null;

        /// <summary>
        /// Flattens the pairs into the alternating key, value array that MSet takes, prefixing each
        /// key: with a prefix of "p:", [("a","1"),("b","2")] becomes ["p:a","1","p:b","2"].
        /// </summary>
        private object[] ToKeyValues(List<KeyValuePair<string, string>> keyValues) =>
            keyValues.SelectMany(kv => new object[] { AddSysCustomKey(kv.Key), kv.Value }).ToArray();

        #region Commond
        public bool StringSet(string key, string value, TimeSpan? expiry = null, When when = When.Always)
        {
            key = AddSysCustomKey(key);
            // A null expiry sets none.
            return Do(db => expiry.HasValue ? db.Set(key, value, expiry.Value, ToExistence(when)) : db.Set(key, value, -1, ToExistence(when)));
        }

        public bool StringSet(List<KeyValuePair<string, string>> keyValues)
        {
            return Do(db => db.MSet(ToKeyValues(keyValues)));
        }

        public string StringGet(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.Get(key));
        }

        public string[] StringGet(List<string> listKey)
        {
            // MGet answers in key order, with null in the place of each absent key.
            return Do(db => db.MGet(listKey.Select(AddSysCustomKey).ToArray()));
        }

        public T StringGet<T>(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.Get<T>(key));
        }

        public double StringIncrement(string key, double val = 1)
        {
            key = AddSysCustomKey(key);
            // Convert.ToInt64 rounds the step to the nearest integer, halves to even, so 2.5 adds
            // 2 and 3.5 adds 4; the long result is returned as a double.
            return Do(db => db.IncrBy(key, Convert.ToInt64(val)));
        }

        public double StringDecrement(string key, double val = 1) => StringIncrement(key, -val);
        #endregion Commond

        #region Async
        public async Task<bool> StringSetAsync(string key, string value, TimeSpan? expiry = null, When when = When.Always)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => expiry.HasValue ? await db.SetAsync(key, value, expiry.Value, ToExistence(when)) : await db.SetAsync(key, value, -1, ToExistence(when)));
        }

        public async Task<bool> StringSetAsync(List<KeyValuePair<string, string>> keyValues)
        {
            return await Do(async db => await db.MSetAsync(ToKeyValues(keyValues)));
        }

        public async Task<string> StringGetAsync(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.GetAsync(key));
        }

        public async Task<string[]> StringGetAsync(List<string> listKey)
        {
            return await Do(async db => await db.MGetAsync(listKey.Select(AddSysCustomKey).ToArray()));
        }

        public async Task<T> StringGetAsync<T>(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.GetAsync<T>(key));
        }

        public async Task<double> StringIncrementAsync(string key, double val = 1)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.IncrByAsync(key, Convert.ToInt64(val)));
        }

        /// <summary>
        /// Always sets the expiry every time; NotExists only when this call creates the counter;
        /// Exists only when the counter was there before.
        /// </summary>
        public async Task<double> StringIncrementAsync(string key, double val, TimeSpan span, When when = When.Always)
        {
            key = AddSysCustomKey(key);
            return await Do(async db =>
            {
                // SET NX writes 0 with the expiry only if the key is absent, so an existing
                // counter keeps its TTL: a counter at 2 with step -1 gives 1 and stays without
                // expiry.
                if (when == When.NotExists) await db.SetAsync(key, 0, span, RedisExistence.Nx);
                // EXPIRE runs before INCRBY, so on an absent key it changes nothing and INCRBY
                // then creates the counter with no expiry.
                if (when == When.Exists) await db.ExpireAsync(key, span);
                var result = await db.IncrByAsync(key, Convert.ToInt64(val));
                // Here the expiry comes after INCRBY, so the key exists to take it even when this
                // increment created it.
                if (when == When.Always) await db.ExpireAsync(key, span);
                return result;
            });
        }

        public Task<double> StringDecrementAsync(string key, double val, TimeSpan span, When when = When.Always) => StringIncrementAsync(key, -val, span, when);

        public Task<double> StringDecrementAsync(string key, double val = 1) => StringIncrementAsync(key, -val);
        #endregion Async
    }
}
