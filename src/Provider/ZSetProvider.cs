using VisionFramework.CSRedis.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CSRedis;
using static CSRedis.CSRedisClient;
using VisionFramework.Tools.Helper;
using VisionFramework.Log;

namespace VisionFramework.CSRedis.Provider
{
    public partial class ZSetProvider : BaseProvider, IZSetProvider
    {

        

        /// <summary>
        /// 添加至有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        public long SortedSetAdd<T>(string key, T value, decimal score)
        {
            // AddSysCustomKey rewrites the key before use, so every call in this class works on
            // the rewritten key, not the caller's raw key.
            key = AddSysCustomKey(key);
            // ZAdd returns the number of members newly added; updating the score of an existing
            // member counts as zero.
            return Do(redis => redis.ZAdd(key, (score, value)));
        }

        /// <summary>
        /// 添加至有序集合（时间排序）
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        public long SortedSetAddTimeScore<T>(string key, T value, decimal score)
        {
            // Identical to SortedSetAdd; the caller must supply the time-based score itself, for
            // example from EncryptScore.
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZAdd(key, (score, value)));
        }

        /// <summary>
        /// 添加有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueScores"></param>
        /// <returns></returns>
        public long SortedSetAdd(string key, params (decimal, object)[] valueScores)
        {
            // Each tuple is (score, member). An empty array still reaches the server as a ZAdd
            // with no pairs.
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZAdd(key, valueScores));
        }

        /// <summary>
        /// 根据value删除集合中的数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public long SortedSetRemove<T>(string key, string value)
        {
            // The type parameter T is unused; the member is always matched as the given string.
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZRem(key, value));
        }

        /// <summary>
        /// 返回集合中的成员(按score由小到大排序)
        /// </summary>
        public List<T> SortedSetRangeByRank<T>(string key)
        {
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZRange<T>(key, 0, -1).ToList());
        }

        /// <summary>
        /// 集合长度
        /// </summary>
        public long SortedSetLength(string key)
        {
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZCard(key));
        }

        /// <summary>
        /// 倒序返回集合中的成员(按score由大到小排序)
        /// </summary>
        public List<T> RevSortedSetRangeByRank<T>(string key)
        {
            key = AddSysCustomKey(key);
            return Do(redis => redis.ZRevRange<T>(key, 0, -1).ToList());
        }

        /// <summary>
        /// 倒序获取有序集合(返回score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startScore"></param>
        /// <param name="endScore"></param>
        /// <returns></returns>
        public List<T> RevSortedSetRangByScore<T>(string key, int pageIndex, int pageSize)
        {
            key = AddSysCustomKey(key);
            // pageIndex is 1-based: page 2 of size 10 gives start 10 and end 19. A pageIndex of 0
            // gives start -10 and end -1.
            var start = (pageIndex - 1) * pageSize;
            var end = pageIndex * pageSize - 1;
            // start and end are ranks counted from the highest score, so page 2 of size 10 is the
            // eleventh to twentieth members.
            return Do(redis => redis.ZRevRange<T>(key, start, end).ToList());
        }

        /// <summary>
        /// 倒序获取有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="members"></param>
        /// <returns></returns>
        public long? RevSortedSetRank(string key, object member)
        {
            key = AddSysCustomKey(key);
            return Do(redis =>
            {
                // Rank counts from the highest score, 0-based; the result is null when the member
                // or key is absent.
                return redis.ZRevRank(key, member);
            });
        }

        /// <summary>
        /// 返回具有规定序位的元素的列表(按score由大到小排序)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop">结束(-1,表示全部数据)</param>
        /// <returns></returns>
        public List<T> RevSortedSetRange<T>(string key, long start, long stop)
        {
            key = AddSysCustomKey(key);
            // Ranks are 0-based and inclusive at both ends; negative values count from the end, so
            // 0 and -1 return every member.
            return Do(redis => redis.ZRevRange<T>(key, start, stop).ToList());
        }

        /// <summary>
        /// 返回具有规定距离的元素的列表(按score由小到大排序)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop">结束(-1,表示全部数据)</param>
        /// <returns></returns>
        public List<string> SortedSetRange(string key, long start, long stop)
        {
            key = AddSysCustomKey(key);
            // Returns raw strings with no conversion, ordered from lowest score to highest.
            return Do(redis => redis.ZRange(key, start, stop).ToList());
        }

        /// <summary>
        /// 获取在集合中元素的位置(按score从小到大)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        public long? SortedSetRank(string key, object member)
        {
            key = AddSysCustomKey(key);
            return Do(redis =>
            {
                // Rank counts from the lowest score, 0-based; the result is null when the member
                // or key is absent.
                return redis.ZRank(key, member);
            });
        }

        /// <summary>
        /// 获取集合中一个成员的score
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        public decimal? GetSortSetScore(string key, object member)
        {
            key = AddSysCustomKey(key);
            // Null when the key or the member does not exist.
            return Do(redis => redis.ZScore(key, member));
        }

        /// <summary>
        /// 按照score从大到小顺序,返回值和集合中score(min=<score<=max)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public List<(T member, decimal score)> GetSortSetByScoreWithScores<T>(string key, decimal min, decimal max, long? count = null, long offset = 0)
        {
            key = AddSysCustomKey(key);
            // Despite the summary, this uses ZRangeByScore, so results run from lowest to highest
            // score, with min and max both inclusive. A null count returns every match after
            // offset.
            return Do(redis => redis.ZRangeByScoreWithScores<T>(key, min, max, count, offset).ToList());
        }

        /// <summary>
        ///  按照score从小到大顺序，返回值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public List<T> SortedSetRangByScore<T>(string key, int pageIndex, int pageSize)
        {
            key = AddSysCustomKey(key);
            // Same page arithmetic as above: page 1 of size 20 gives 0 and 19.
            var start = (pageIndex - 1) * pageSize;
            var end = pageIndex * pageSize - 1;
            // As in the reverse version, start and end are ranks, here counted from the lowest score.
            return Do(redis => redis.ZRange<T>(key, start, end).ToList());
        }

        /// <summary>
        /// 返回有序集key中，指定区间内的成员(按score从大到小排序,返回值和集合中score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        public List<(T member, decimal score)> GetSortedSetByRangWithScores<T>(string key, int pageIndex, int pageSize)
        {
            key = AddSysCustomKey(key);
            var start = (pageIndex - 1) * pageSize;
            // Here start and end are ranks: page 3 of size 5 returns ranks 10..14 counted from the
            // highest score.
            var end = pageIndex * pageSize - 1;
            return Do(redis => redis.ZRevRangeWithScores<T>(key, start, end).ToList());
        }

        /// <summary>
        /// Values that fail to convert are dropped silently, so the result can be shorter than the
        /// input and positions do not line up with it.
        /// </summary>
        public List<T> ConvertToKeyList<T>(string[] values)
        {
            var list = new List<T>();
            foreach (var k in values)
            {
                var result = DoConvert<T>(k.ToString(), out var flag);
                if (!flag)
                {
                    continue;
                }
                list.Add(result);
            }
            return list;
        }

        /// <summary>
        /// 执行转换.
        /// </summary>
        /// <typeparam name="TConvertType">The type of the convert type.</typeparam>
        /// <param name="convertValue">The convert value.</param>
        /// <param name="hasConverted">bool值，是否转换成功.</param>
        /// <returns></returns>
        public TConvertType DoConvert<TConvertType>(object convertValue, out bool hasConverted)
        {
            // The out flag stays false on any caught failure, and the default of TConvertType is
            // returned.
            hasConverted = false;
            TConvertType result = default(TConvertType);
            try
            {
                // Convert.ChangeType needs an IConvertible source, and it converts using the
                // current culture.
                result = (TConvertType)Convert.ChangeType(convertValue, typeof(TConvertType));
                hasConverted = true;
            }
            catch (InvalidCastException) { }
            catch (ArgumentNullException) { }
            catch (FormatException) { }
            catch (OverflowException) { }
            return result;
        }

        /// <summary>
        /// 按照score从大到小顺序长度(min=<score<=max)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public long SortedSetLengthByScore(string key, decimal min, decimal max)
        {
            key = AddSysCustomKey(key);
            // Counts members whose score lies between min and max, both inclusive.
            return Do(redis => redis.ZCount(key, min, max));
        }

        /// <summary>
        /// 获取集合中的位置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="members"></param>
        /// <returns></returns>
        public async Task<long?> SortedSetRankAsync(string key, object member)
        {
            key = AddSysCustomKey(key);
            // Async form of SortedSetRank; the result is null when the member is absent.
            return await Do(async redis => await redis.ZRankAsync(key, member));
        }

        /// <summary>
        /// 根据value删除集合中的数据
        /// </summary>
        public async Task<bool> SortedSetRemoveAsync<T>(string key, T value)
        {
            key = AddSysCustomKey(key);
            // True when the member was there and was removed.
            return await Do(async redis => await redis.ZRemAsync(key, value) > 0);
        }

        /// <summary>
        /// 返回集合中的成员(按score由小到大排序)
        /// </summary>
        public async Task<List<T>> SortedSetRangeByRankAsync<T>(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async redis => (await redis.ZRangeAsync<T>(key, 0, -1)).ToList());
        }

        /// <summary>
        /// 集合长度
        /// </summary>
        public async Task<long> SortedSetLengthAsync(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async redis => await redis.ZCardAsync(key));
        }

        /// <summary>
        /// Returns a List, as declared, not a Task.
        /// </summary>
        public List<T> RevSortedSetRangeByRankAsync<T>(string key) => RevSortedSetRangeByRank<T>(key);

        /// <summary>
        /// 倒序获取有序集合(返回score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startScore"></param>
        /// <param name="endScore"></param>
        /// <returns></returns>
        public async Task<List<string>> RevSortedSetRangByScoreAsync(string key, int pageIndex, int pageSize)
        {
            key = AddSysCustomKey(key);
            var start = (pageIndex - 1) * pageSize;
            var end = pageIndex * pageSize - 1;
            // Same page arithmetic; the values are again ranks from the highest score, and the
            // results come back as raw strings.
            return await Do(async redis => (await redis.ZRevRangeAsync(key, start, end)).ToList());
        }

        /// <summary>
        /// 倒序获取有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="members"></param>
        /// <returns></returns>
        public async Task<long?> RevSortedSetRankAsync(string key, object member)
        {
            key = AddSysCustomKey(key);
            return await Do(async redis =>
            {
                // Async form of RevSortedSetRank; rank 0 is the highest score.
                return await redis.ZRevRankAsync(key, member);
            });
        }

        /// <summary>
        /// 返回具有规定序位的元素的列表(按score由大到小排序)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop">结束(-1,表示全部数据)</param>
        /// <returns></returns>
        public async Task<List<T>> RevSortedSetRangeAsync<T>(string key, long start, long stop)
        {
            key = AddSysCustomKey(key);
            // Ranks are inclusive; -1 as stop means the last member.
            return await Do(async redis => (await redis.ZRevRangeAsync<T>(key, start, stop)).ToList());
        }

        /// <summary>
        /// 添加至有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        public async Task<long> SortedSetAddAsync<T>(string key, T value, decimal score)
        {
            key = AddSysCustomKey(key);
            // Returns 1 only when the member was new; an existing member just gets its score
            // replaced.
            return await Do(async redis => await redis.ZAddAsync(key, (score, value)));
        }

        /// <summary>
        /// 添加有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueScores"></param>
        /// <returns></returns>
        public async Task<long> SortedSetAddAsync(string key, params (decimal, object)[] valueScores)
        {
            key = AddSysCustomKey(key);
            // Each tuple is (score, member), the same as the synchronous overload.
            return await Do(async redis => await redis.ZAddAsync(key, valueScores));
        }

        /// <summary>
        /// 按照score从小到大顺序(min=<score<=max)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="count">数量</param>
        /// <param name="offset">偏移：第一位的偏移值为0	 如果偏移为1则从第二个开始</param>
        /// <returns></returns>
        public async Task<List<(T member, decimal score)>> GetSortSetByScoreWithScoresAsync<T>(string key, decimal min, decimal max, long? count = null, long offset = 0)
        {
            key = AddSysCustomKey(key);
            // Ascending score order with inclusive bounds; offset only applies when count is
            // given, in the usual ZRANGEBYSCORE LIMIT form.
            return await Do(async redis => (await redis.ZRangeByScoreWithScoresAsync<T>(key, min, max, count, offset)).ToList());
        }

        /// <summary>
        /// 返回有序集key中，指定区间内的成员(按score从大到小排序,返回值和集合中score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        public async Task<List<(T member, decimal score)>> GetSortedSetByRangWithScoresAsync<T>(string key, int pageIndex, int pageSize)
        {
            key = AddSysCustomKey(key);
            var start = (pageIndex - 1) * pageSize;
            // pageIndex is 1-based; page 1 of size 10 gives ranks 0..9 counted from the highest
            // score.
            var end = pageIndex * pageSize - 1;
            return await Do(async redis => (await redis.ZRevRangeWithScoresAsync<T>(key, start, end)).ToList());
        }


        /// <summary>
        /// Packs the score into the high digits and the inverse of the server time into the low
        /// digits. With equal scores, earlier adds get larger values, so they rank first in
        /// descending order. Score 3 at time t becomes 3×10^13 + (9999999999999 − t), which a Redis
        /// score (a double) holds exactly while the score is below about 900.
        /// </summary>
        public decimal EncryptScore(decimal score)
        {
            // Server time is used rather than local time, so different hosts produce comparable
            // tie-breakers.
            long time = GetServerTime().ToUnixTimeStamp();
            decimal tick = 10000000000000m;
            // The time term stays below 10^13 while time is at most 9999999999999, so it does not
            // spill into the score digits.
            return score * tick + (9999999999999 - time);
        }

        public  decimal DecryptScore(decimal value)
        {
            decimal tick = 10000000000000m;
            // This is a plain division, so the result keeps the time part as a fraction; round or
            // truncate it to get the original score back.
            return value / tick;
        }


        public ZSetProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts) 
        {
            
        }
    }
}
