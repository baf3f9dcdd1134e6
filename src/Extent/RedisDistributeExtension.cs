/*
 * Extension methods that store values in an IDistributedCache as JSON strings through
 * Newtonsoft.Json and read them back typed. The get-or-create methods read the key first. On a
 * null or empty string they call the handler with a new options object, serialize its result and
 * write it under those options. Otherwise they deserialize the stored text. The synchronous and
 * asynchronous pairs match, and the timeSpan overloads differ only by setting a sliding expiration
 * before the handler runs.
 */
using Microsoft.Extensions.Caching.Distributed;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Extent
{
    public static class RedisDistributeExtension
    {
        public static TModel RedisGetOrCreate<TModel>(this IDistributedCache cache,string key, Func<DistributedCacheEntryOptions, TModel> handler)
        {
            var result = cache.GetString(key);
            TModel tModel;
            if (string.IsNullOrEmpty(result))
            {
                var options = new DistributedCacheEntryOptions();
                // The handler gets the options before the write below uses them, so any expiry it
                // sets applies to this entry. A null model is serialized as the text "null", which
                // is not empty, so later reads return default without calling the handler again.
                tModel = handler(options);
                cache.SetString(key, JsonConvert.SerializeObject(tModel), options);
            }
            else
            {
                tModel = JsonConvert.DeserializeObject<TModel>(result);
            }
            return tModel;
        }
        public static async Task<TModel> RedisGetOrCreateAsync<TModel>(this IDistributedCache cache, string key, Func<DistributedCacheEntryOptions, Task <TModel>> handler)
        {
            var result =await cache.GetStringAsync(key);
            TModel tModel;
            if (string.IsNullOrEmpty(result))
            {
                var options = new DistributedCacheEntryOptions();
                tModel =await handler(options);
                await cache.SetStringAsync(key, JsonConvert.SerializeObject(tModel), options);
            }
            else
            {
                tModel = JsonConvert.DeserializeObject<TModel>(result);
            }
            return tModel;
        }
        public static TModel RedisGetOrCreate<TModel>(this IDistributedCache cache, string key, TimeSpan? timeSpan, Func<DistributedCacheEntryOptions, TModel> handler)
        {
            var result = cache.GetString(key);
            TModel tModel;
            if (string.IsNullOrEmpty(result))
            {
                var options = new DistributedCacheEntryOptions();
                // A null timeSpan leaves sliding expiration unset. The handler runs afterwards and
                // can still change it.
                options.SlidingExpiration = timeSpan;
                tModel = handler(options);
                cache.SetString(key, JsonConvert.SerializeObject(tModel), options);
            }
            else
            {
                tModel = JsonConvert.DeserializeObject<TModel>(result);
            }
            return tModel;
        }
        public static async Task<TModel> RedisGetOrCreateAsync<TModel>(this IDistributedCache cache, string key, TimeSpan? timeSpan, Func<DistributedCacheEntryOptions, Task<TModel>> handler)
        {
            var result =await cache.GetStringAsync(key);
            TModel tModel;
            if (string.IsNullOrEmpty(result))
            {
                var options = new DistributedCacheEntryOptions();
                options.SlidingExpiration = timeSpan;
                tModel =await handler(options);
                await cache.SetStringAsync(key, JsonConvert.SerializeObject(tModel), options);
            }
            else
            {
                tModel = JsonConvert.DeserializeObject<TModel>(result);
            }
            return tModel;
        }


        /// <summary>
        /// A missing or empty entry yields default(T), for example 0 for int, which cannot be told
        /// apart from a stored 0.
        /// </summary>
        public static T Get<T>(this IDistributedCache cache, string key)
        {
            var result = cache.GetString(key);
            if (string.IsNullOrEmpty(result))
            {
                return  default(T);
            }
            return JsonConvert.DeserializeObject<T>(result);
        }


        public static void Set(this IDistributedCache cache, string key, object value, DateTime date)
        {
            var option = new DistributedCacheEntryOptions();
            // The DateTime is converted implicitly to a DateTimeOffset, so its Kind decides which
            // offset is used.
            option.AbsoluteExpiration = date;
            cache.SetString(key, JsonConvert.SerializeObject(value), option);
        }
    }
}
