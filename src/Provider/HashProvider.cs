/*
 * Stores and reads fields of Redis hashes under prefixed keys, in blocking and awaitable forms.
 * Writes pass values through ConvertJson, so strings are stored raw and other types as JSON. Typed
 * reads either use the client's own conversion or, for all values at once, ConvertList. Counters
 * change through HIncrBy, which works in whole numbers only.
 */
using VisionFramework.CSRedis.Interface;


namespace VisionFramework.CSRedis.Provider
{
    public class HashProvider : BaseProvider, IHashProvider
    {
        public HashProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts) { }
        #region Commond
        public bool HashExists(string key, string dataKey)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.HExists(key, dataKey));
        }

        public bool HashSet<T>(string key, string dataKey, T t)
        {
            key = AddSysCustomKey(key);
            return Do(db =>
                        {
                            string json = ConvertJson(t);
                            // Redis replies true only when dataKey is a new field; overwriting an
                            // existing field still stores the value but returns false.
                            return db.HSet(key,dataKey,json);
                        });
        }

        public bool HashDelete(string key, string dataKey)

        {
            key = AddSysCustomKey(key);
            // The reply is the number of fields removed, so false means the field or the whole
            // hash was absent.
            return Do(db => db.HDel(key, dataKey) > 0);
        }

        public long HashDelete(string key, List<string> dataKeys)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.HDel(key, dataKeys.ToArray()));
        }

        public string HashGet(string key, string dataKey)
        {
            key = AddSysCustomKey(key);

            return Do(db =>
                            {
                                return db.HGet(key, dataKey);
                            });

        }

        public T HashGet<T>(string key, string dataKey)
        {
            key = AddSysCustomKey(key);
            // Decodes through the client's own generic conversion rather than ConvertObj.
            return Do(db => db.HGet<T>(key, dataKey));
        }

        public long HashCount(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.HLen(key));
        }

        public double HashIncrement(string key, string dataKey, double val = 1)
        {
            key = AddSysCustomKey(key);
            // The double is rounded to a whole number before sending: Convert.ToInt64 rounds
            // halves to even, so 2.5 adds 2, 3.5 adds 4 and 0.4 adds nothing.
            return Do(db => db.HIncrBy(key, dataKey, Convert.ToInt64(val)));
        }

        public double HashDecrement(string key, string dataKey, double val = 1)
        {
            key = AddSysCustomKey(key);
            // Rounds first, then negates: val 2.7 becomes 3 and is sent as -3.
            return Do(db => db.HIncrBy(key, dataKey, -Convert.ToInt64(val)));
        }

        public IList<T> HashGetList<T>(string key)
        {
            key = AddSysCustomKey(key);
            // HVals returns every value of the hash, and each is deserialized from JSON into T; a
            // missing hash gives an empty list.
            return Do(db => ConvertList<T>(db.HVals(key)));
        }

        public List<string> HashKeys(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.HKeys(key).ToList());
        }

        #endregion Commond

        #region Async
        public async Task<bool> HashExistsAsync(string key, string dataKey)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.HExistsAsync(key, dataKey));
        }

        public async Task<bool> HashSetAsync<T>(string key, string dataKey, T t)
        {
            key = AddSysCustomKey(key);
            return await Do(async db =>
                        {
                            string json = ConvertJson(t);
                            return await db.HSetAsync(key, dataKey, json);
                        });
        }

        public async Task<long> HashDeleteAsync(string key, string dataKey)

        {
            key = AddSysCustomKey(key);
            // Unlike the blocking overload, this returns the count of removed fields instead of a
            // bool.
            return await Do(async db => await db.HDelAsync(key, dataKey));
        }

        public async Task<long> HashDeleteAsync(string key, List<string> dataKeys)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.HDelAsync(key, dataKeys.ToArray()));
        }

        public async Task<T> HashGeAsync<T>(string key, string dataKey)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.HGetAsync<T>(key, dataKey));
        }

        public async Task<double> HashIncrementAsync(string key, string dataKey, double val = 1)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.HIncrByAsync(key, dataKey, Convert.ToInt64(val)));
        }

        public async Task<long> HashDecrementAsync(string key, string dataKey, double val = 1)
        {
            key = AddSysCustomKey(key);
            // Uses the same rounding and sign as HashDecrement; the new field value comes back as
            // a long.
            return await Do(async db => await db.HIncrByAsync(key, dataKey, -Convert.ToInt64(val)));
        }

        public async Task<List<string>> HashKeysAsync(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async db =>
            {
                return (await db.HKeysAsync(key)).ToList();
            });
        }
        #endregion
    }
}
