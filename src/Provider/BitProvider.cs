/*
 * Wraps the Redis bit commands on a string value, in blocking and awaitable forms. Each method
 * first adds the key prefix from BaseProvider. It then runs one command through Do against the
 * shared client and returns the reply unchanged.
 */
using VisionFramework.CSRedis.Interface;

namespace VisionFramework.CSRedis.Provider
{
    public class BitProvider : BaseProvider, IBitProvider
    {
        public BitProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts) { }

        #region Commond

        public bool SetBit(string key, uint offset, bool value)
        {
            key = AddSysCustomKey(key);
            return Do(redis => redis.SetBit(key, offset, value));
        }

        /// <summary>
        /// Null start and end search the whole value; Redis measures them in bytes and replies -1
        /// when looking for a 1 bit and none is set.
        /// </summary>
        public long GetBitPos(string key, bool bit, long? start = null, long? end = null)
        {
            key = AddSysCustomKey(key);

            return Do(redis => redis.BitPos(key, bit, start, end));
        }

        public bool GetBit(string key, uint offset)
        {
            key = AddSysCustomKey(key);
            return Do(redis => redis.GetBit(key, offset));
        }

        /// <summary>
        /// start and end are inclusive byte indexes, and negative ones count back from the last
        /// byte, so 0 and -1 cover the whole value.
        /// </summary>
        public long GetBitCount(string key, long start, long end)
        {
            var newKey = AddSysCustomKey(key);
            return Do(redis => redis.BitCount(newKey, start, end));
        }

        #endregion Commond

        #region Async

        public async Task<bool> SetBitAsync(string key, uint offset, bool value)
        {
            key = AddSysCustomKey(key);
            // The async lambda makes Do return the command's Task, which is awaited here.
            return await Do(async redis => await redis.SetBitAsync(key, offset, value));
        }

        public async Task<long> GetBitPosAsync(string key, bool bit, long? start = null, long? end = null)
        {
            key = AddSysCustomKey(key);
            return await Do(async redis => await redis.BitPosAsync(key, bit, start, end));
        }

        public async Task<bool> GetBitAsync(string key, uint offset)
        {
            key = AddSysCustomKey(key);
            return await Do(async redis => await redis.GetBitAsync(key, offset));
        }

        public async Task<long> GetBitCountAsync(string key, long start, long end)
        {
            var newKey = AddSysCustomKey(key);
            return await Do(async redis => await redis.BitCountAsync(newKey, start, end));
        }

        #endregion Async
    }
}
