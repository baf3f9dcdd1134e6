/*
 * Wraps Redis list commands: push and pop at either end, full range, removal by value and length,
 * each with a synchronous and an asynchronous form. Every method passes the key through
 * AddSysCustomKey and then runs a lambda through the inherited Do, which supplies the client db.
 * Values are turned into text by ConvertJson before writing. Reads use the generic client calls to
 * return T.
 */
#region using

using VisionFramework.CSRedis.Interface;
using VisionFramework.CSRedis.Provider;

#endregion

namespace VeldeNex.Redis.Provider;

public class ListProvider : BaseProvider, IListProvider
{
    /// <summary>
    /// Both arguments go straight to BaseProvider, so database 0 and null hosts are the defaults.
    /// </summary>
    public ListProvider(int dbNum = 0, string readWriteHosts = null) : base(dbNum, readWriteHosts)
    {
    }

    public void ListRightPush<T>(string key, T value)
    {
        // Each method rewrites the key itself, so callers always pass the key before
        // AddSysCustomKey.
        key = AddSysCustomKey(key);
        // Appends at the tail, the right end.
        Do(db => db.RPush(key, ConvertJson(value)));
    }

    public T ListRightPop<T>(string key)
    {
        key = AddSysCustomKey(key);
        // Redis removes the element as it returns it, so an empty or missing list has nothing to
        // return.
        return Do(db => db.RPop<T>(key));
    }

    public void ListRemove<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        // A count of 0 removes every occurrence of the value.
        Do(db => db.LRem(key, 0, ConvertJson(value)));
    }

    public List<T> ListRange<T>(string key)
    {
        key = AddSysCustomKey(key);
        // The whole list, from left to right.
        return Do(db => db.LRange<T>(key, 0, -1).ToList());
    }

    public void ListLeftPush<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        Do(db => db.LPush(key, ConvertJson(value)));
    }

    public T ListLeftPop<T>(string key)
    {
        key = AddSysCustomKey(key);
        return Do(db => db.LPop<T>(key));
    }

    public long ListLength(string key)
    {
        key = AddSysCustomKey(key);
        // Redis reports 0 for a key that does not exist.
        return Do(db => db.LLen(key));
    }

    public async Task<long> ListRemoveAsync<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        // The result is how many elements were removed, for example 2 when the value appeared
        // twice.
        return await Do(async db => await db.LRemAsync(key, 0, ConvertJson(value)));
    }

    public async Task<List<T>> ListRangeAsync<T>(string key)
    {
        key = AddSysCustomKey(key);
        return await Do(async db => (await db.LRangeAsync<T>(key, 0, -1)).ToList());
    }

    public async Task<long> ListRightPushAsync<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        // The result is the list length after the push, for example 3 after pushing onto a
        // two-element list.
        return await Do(async db => await db.RPushAsync(key, ConvertJson(value)));
    }

    public async Task<T> ListRightPopAsync<T>(string key)
    {
        key = AddSysCustomKey(key);
        return await Do(async db => await db.RPopAsync<T>(key));
    }

    public async Task<long> ListLeftPushAsync<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        return await Do(async db => await db.LPushAsync(key, ConvertJson(value)));
    }

    public async Task<T> ListLeftPopAsync<T>(string key)
    {
        key = AddSysCustomKey(key);
        return await Do(async db => await db.LPopAsync<T>(key));
    }

    public async Task<long> ListLengthAsync(string key)
    {
        key = AddSysCustomKey(key);
        return await Do(async db => await db.LLenAsync(key));
    }
}
