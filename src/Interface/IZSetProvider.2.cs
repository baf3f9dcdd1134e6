using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface;
/// <summary>
/// Contract for sorted-set cache operations; every member takes the cache key first, and the Async
/// variants mirror their synchronous counterparts.
/// </summary>
public interface IZSetProvider
{
    long SortedSetAdd<T>(string key, T value, decimal score);
    /// <summary>
    /// Each tuple puts the score before the value, the reverse of the generic overload's parameter
    /// order.
    /// </summary>
    long SortedSetAdd(string key, params (decimal score, object value)[] valueScores);
    long SortedSetRemove<T>(string key, string value);
    List<T> RevSortedSetRangeByRank<T>(string key);
    List<T> RevSortedSetRangByScore<T>(string key, int pageIndex, int pageSize);
    /// <summary>
    /// A null count leaves the number of results unbounded; offset skips that many matches within
    /// the min to max score range.
    /// </summary>
    List<(T value, decimal score)> GetSortSetByScoreWithScores<T>(string key, decimal min, decimal max, long? count = null, long offset = 0);
    /// <summary>
    /// A null result means the rank could not be determined for the member under this key.
    /// </summary>
    long? RevSortedSetRank(string key, object member);
    List<T> RevSortedSetRange<T>(string key, long start, long stop);
    List<T> SortedSetRangeByRank<T>(string key);
    List<T> SortedSetRangByScore<T>(string key, int pageIndex, int pageSize);
    List<T> ConvertToKeyList<T>(string[] values);
    /// <summary>
    /// hasConverted reports whether the returned value is a real conversion result rather than a
    /// fallback.
    /// </summary>
    TConvertType DoConvert<TConvertType>(object convertValue, out bool hasConverted);
    List<(T value, decimal score)> GetSortedSetByRangWithScores<T>(string key, int pageIndex, int pageSize);
    long? SortedSetRank(string key, object member);
    List<string> SortedSetRange(string key, long start, long stop);
    long SortedSetLength(string key);
    long SortedSetLengthByScore(string key, decimal min, decimal max);
    decimal? GetSortSetScore(string key, object member);
    Task<bool> SortedSetRemoveAsync<T>(string key, T value);
    Task<List<T>> SortedSetRangeByRankAsync<T>(string key);
    Task<long> SortedSetLengthAsync(string key);
    Task<long?> SortedSetRankAsync(string key, object member);
    /// <summary>
    /// This returns a List directly, not a Task, despite the Async name.
    /// </summary>
    List<T> RevSortedSetRangeByRankAsync<T>(string key);
    Task<List<string>> RevSortedSetRangByScoreAsync(string key, int pageIndex, int pageSize);
    Task<long?> RevSortedSetRankAsync(string key, object member);
    Task<List<T>> RevSortedSetRangeAsync<T>(string key, long start, long stop);
    Task<long> SortedSetAddAsync<T>(string key, T value, decimal score);
    Task<long> SortedSetAddAsync(string key, params (decimal score, object value)[] valueScores);
    Task<List<(T value, decimal score)>> GetSortSetByScoreWithScoresAsync<T>(string key, decimal min, decimal max, long? count = null, long offset = 0);
    Task<List<(T value, decimal score)>> GetSortedSetByRangWithScoresAsync<T>(string key, int pageIndex, int pageSize);
    /// <summary>
    /// EncryptScore and DecryptScore are meant to be used as a pair, so that a decoded score
    /// matches the value before encoding.
    /// </summary>
    decimal EncryptScore(decimal score);
    decimal DecryptScore(decimal value);
}
