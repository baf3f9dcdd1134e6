#region using

using VisionFramework.CSRedis.Interface;
using VisionFramework.CSRedis.Provider;

#endregion

namespace VeldeNex.Redis.Provider;

public class ListProvider : BaseProvider, IListProvider
{
    public ListProvider(int dbNum = 0, string readWriteHosts = null) : base(dbNum, readWriteHosts)
    {
    }

    public void ListRightPush<T>(string key, T value)
    {
        key = AddSysCustomKey(key);
        // Inserts at the head, the end the pop reads, so items come back last-in, first-out.
        Do(db => db.LPush(key, ConvertJson(value)));
    }

    public T ListRightPop<T>(string key)
    {
        // Must match the push's prefixing, or the pop reads another list.
        key = AddSysCustomKey(key);
        return Do(db => db.LPop<T>(key));
    }
}
