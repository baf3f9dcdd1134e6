/*
 * Runs key-level Redis commands on the shared client, adding the prefix to every key the caller
 * passes before it reaches the server.
 */
using System.Linq;

using VisionFramework.CSRedis.Interface;

namespace VisionFramework.CSRedis.Provider
{
    public class KeyProvider : BaseProvider, IKeyProvider
    {
        public KeyProvider(int num,string connectString):base(num, connectString)
        {
        }
        public bool KeyDelete(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.Del(key) > 0);
        }

        public long KeyDelete(List<string> keys)
        {
            List<string> newKeys = keys.Select(AddSysCustomKey).ToList();
            // Every key in the list is prefixed; the reply counts only the keys that existed and
            // were removed.
            return Do(db => db.Del(newKeys.ToArray()));
        }

        public bool KeyExists(string key)
        {
            key = AddSysCustomKey(key);
            return Do(db => db.Exists(key));
        }

        public bool KeyRename(string key, string newKey)
        {
            key = AddSysCustomKey(key);
            // Both names are prefixed, so the renamed key stays reachable by its new name.
            newKey = AddSysCustomKey(newKey);
            return Do(db => db.Rename(key, newKey));
        }

        public bool KeyExpire(string key, TimeSpan? expiry = null)
        {
            key = AddSysCustomKey(key);
            // A null expiry sends nothing to the server and reports false.
            if(expiry.HasValue)
                return Do(db => db.Expire(key, expiry.Value));
            return false;
        }

        public List<string> Keys(string pattern)
        {
            // The pattern is sent without the prefix. The returned names are the full stored
            // names, prefix included, so passing them to the other methods here adds the prefix a
            // second time.
            return Do(db => db.Keys(pattern).ToList());
        }

        public async Task<List<string>> KeysAsync(string pattern)
        {
            return await Do(async db => (await db.KeysAsync(pattern)).ToList());
        }

        public long KeyLastTime(string key)
        {
            key = AddSysCustomKey(key);
            // Redis replies with the seconds remaining, -1 for a key with no expiry and -2 for a
            // missing key.
            return Do(db => db.Ttl(key));
        }

        public async Task<long> KeyLastTimeAsync(string key)
        {
            key = AddSysCustomKey(key);
            return await Do(async db => await db.TtlAsync(key));
        }
    }
}
