using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// Typed sorted-set operations. A lower score ranks first in ascending order, and ranks are
    /// 0-based.
    /// Contract for sorted-set cache operations; every member takes the cache key first, and the Async
    /// variants mirror their synchronous counterparts.
    /// </summary>
    public interface IZSetProvider
    {
        #region 公共方法
        /// <summary>
        /// 转换成key
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="values"></param>
        /// <returns></returns>
        List<T> ConvertToKeyList<T>(string[] values);
        /// <summary>
        /// 执行转换.
        /// </summary>
        /// <typeparam name="TConvertType">The type of the convert type.</typeparam>
        /// <param name="convertValue">The convert value.</param>
        /// <param name="hasConverted">bool值，是否转换成功.
        /// hasConverted reports whether the returned value is a real conversion result rather than a
        /// fallback.</param>
        /// <returns></returns>
        TConvertType DoConvert<TConvertType>(object convertValue, out bool hasConverted);
        #endregion
        #region 同步方法

        /// <summary>
        /// 添加至有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        long SortedSetAdd<T>(string key, T value, decimal score);

        /// <summary>
        /// 添加至有序集合(时间排序)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        long SortedSetAddTimeScore<T>(string key, T value, decimal score);

        /// <summary>
        /// 添加有序集合
        /// Each tuple puts the score before the value, the reverse of the generic overload's parameter
        /// order.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueScores"></param>
        /// <returns></returns>
        long SortedSetAdd(string key, params (decimal, object)[] valueScores);

        /// <summary>
        /// Combines the score with the server time so that equal scores order by insertion time;
        /// read it back with DecryptScore.
        /// </summary>
        decimal EncryptScore(decimal score);

        /// <summary>
        /// Divides by the same factor that EncryptScore multiplies by; the time part is left in the
        /// fraction.
        /// EncryptScore and DecryptScore are meant to be used as a pair, so that a decoded score
        /// matches the value before encoding.
        /// </summary>
        decimal DecryptScore(decimal value);

        /// <summary>
        /// 根据value删除集合中的数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        long SortedSetRemove<T>(string key, string value);

        /// <summary>
        /// 返回集合中的成员
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        List<T> SortedSetRangeByRank<T>(string key);
        /// <summary>
        /// 集合长度
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        long SortedSetLength(string key);

        /// <summary>
        /// 获取集合中的位置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        long? SortedSetRank(string key, object member);

        /// <summary>
        /// 倒序返回集合中的成员
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        List<T> RevSortedSetRangeByRank<T>(string key);
        
        /// <summary>
        /// 倒序获取有序集合(返回score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startScore"></param>
        /// <param name="endScore"></param>
        /// <returns></returns>
        List<T> RevSortedSetRangByScore<T>(string key, int pageIndex, int pageSize);
        /// <summary>
        /// 倒序获取有序集合
        /// A null result means the rank could not be determined for the member under this key.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        long? RevSortedSetRank(string key, object member);
        /// <summary>
        /// 返回具体有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        List<T> RevSortedSetRange<T>(string key, long start, long stop);
        /// <summary>
        /// 返回有序集,具有规定序位的元素 (公用排序,返回得到顺序从小到大排序)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop">-1,表示全部数据</param>
        /// <returns></returns>
        List<string> SortedSetRange(string key, long start, long stop);


        /// <summary>
        /// 获取集合中一个成员的score
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        decimal? GetSortSetScore(string key, object member);

        /// <summary>
        /// 按照score从大到小顺序,返回值和集合中score(min=<score<=max)
        /// A null count leaves the number of results unbounded; offset skips that many matches within
        /// the min to max score range.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        List<(T member, decimal score)> GetSortSetByScoreWithScores<T>(string key, decimal min, decimal max, long? count = null, long offset = 0);

        /// <summary>
        ///  按照score从小到大顺序，返回值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        List<T> SortedSetRangByScore<T>(string key, int pageIndex, int pageSize);

        /// <summary>
        /// 返回有序集key中，指定区间内的成员(按score从大到小排序,返回值和集合中score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        List<(T member, decimal score)> GetSortedSetByRangWithScores<T>(string key, int pageIndex, int pageSize);

        /// <summary>
        /// 按照score从大到小顺序长度(min=<score<=max)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        long SortedSetLengthByScore(string key, decimal min, decimal max);

        #endregion 同步方法

        #region 异步方法

        /// <summary>
        /// 添加至有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <param name="score">Score 越小，表示越靠前</param>
        Task<long> SortedSetAddAsync<T>(string key, T value, decimal score);

        /// <summary>
        /// 添加有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueScores"></param>
        /// <returns></returns>
        Task<long> SortedSetAddAsync(string key, params (decimal, object)[] valueScores);


        /// <summary>
        /// 根据value删除集合中的数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        Task<bool> SortedSetRemoveAsync<T>(string key, T value);

        /// <summary>
        /// 返回集合中的成员
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<List<T>> SortedSetRangeByRankAsync<T>(string key);

        /// <summary>
        /// 集合长度
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<long> SortedSetLengthAsync(string key);

        /// <summary>
        /// 获取集合中的位置
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        Task<long?> SortedSetRankAsync(string key, object member);

        /// <summary>
        /// 按照score从小到大顺序(min=<score<=max)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="count">数量</param>
        /// <param name="offset">偏移：第一位的偏移值为0	 如果偏移为1则从第二个开始</param>
        /// <returns></returns>
        Task<List<(T member, decimal score)>> GetSortSetByScoreWithScoresAsync<T>(string key, decimal min, decimal max, long? count = null, long offset = 0);

        /// <summary>
        /// 返回有序集key中，指定区间内的成员(按score从大到小排序,返回值和集合中score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        Task<List<(T member, decimal score)>> GetSortedSetByRangWithScoresAsync<T>(string key, int pageIndex, int pageSize);

        #region 异步方法

        /// <summary>
        /// 倒序返回集合中的成员
        /// This returns a List directly, not a Task, despite the Async name.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        List<T> RevSortedSetRangeByRankAsync<T>(string key);
        /// <summary>
        /// 倒序获取有序集合(返回score)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="startScore"></param>
        /// <param name="endScore"></param>
        /// <returns></returns>
        Task<List<string>> RevSortedSetRangByScoreAsync(string key, int pageIndex, int pageSize);
        /// <summary>
        /// 倒序获取有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="member"></param>
        /// <returns></returns>
        Task<long?> RevSortedSetRankAsync(string key, object member);

        /// <summary>
        /// 返回具体有序集合
        /// </summary>
        /// <param name="key"></param>
        /// <param name="start"></param>
        /// <param name="stop"></param>
        /// <returns></returns>
        Task<List<T>> RevSortedSetRangeAsync<T>(string key, long start, long stop);
        #endregion 异步方法
        #endregion 异步方法
    }
}
