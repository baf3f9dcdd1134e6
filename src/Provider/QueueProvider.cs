/*
 * Serializes items to JSON on the way in and reads them back on the way out; each failure is
 * logged with its key and then rethrown unchanged.
 */
using VisionFramework.CSRedis.Interface;
using VisionFramework.Log.Manager;
using Newtonsoft.Json;

namespace VisionFramework.CSRedis.Provider
{
    /// <summary>
    /// Push appends at the right end and pop takes from the left end, so items come out first-in,
    /// first-out.
    /// </summary>
    public class QueueProvider : BaseProvider,IQueueProvider
    {
        public QueueProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts)
        {
        }

        public long PushQueue<T>(string key, T item)
        {
            key = AddSysCustomKey(key);
            try
            {
                // Strings are serialized too, unlike in ConvertJson, so pushing abc stores it with
                // surrounding quotes.
                var itemJson = JsonConvert.SerializeObject(item);
               // The reply is the list length after the push.
               return _conn.RPush(key, itemJson);
            }
            catch (Exception e)
            {
                LogManager.Log.Error("PushQueue", new { key }, e);
                throw;
            }
        }

        public T PopQueue<T>(string key)
        {
            key = AddSysCustomKey(key);
            try
            {
                var itemJson =  _conn.LPop(key);

                // An empty or missing list yields null, which returns default(T) without
                // deserializing.
                if (itemJson is null) return default;
                return JsonConvert.DeserializeObject<T>(itemJson);
            }
            catch (Exception e)
            {
                LogManager.Log.Error("PopQueue", new { key }, e);
                throw;
            }
        }

        public string PopQueue(string key)
        {
            key = AddSysCustomKey(key);
            try
            {
                // Returns the stored JSON text as it is, so an item pushed as abc comes back
                // wrapped in quotes.
                return _conn.LPop(key);
            }
            catch (Exception e)
            {
                LogManager.Log.Error("PopQueue", new { key }, e);
                throw;
            }
        }
    }
}
