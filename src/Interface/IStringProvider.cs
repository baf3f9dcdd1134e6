using VeldeNex.Redis.Provider;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// 字符串相关操作
    /// </summary>
    public interface IStringProvider
    {
        #region 同步方法

        /// <summary>
        /// 存储数据到缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <param name="value">值</param>
        /// <param name="cacheTime">过期时长</param>
        /// <returns></returns>
        bool StringSet(string key, string value, TimeSpan? expiry = null, When when = When.Always);

        /// <summary>
        /// Writes every pair together; no expiry is set on them.
        /// </summary>
        bool StringSet(List<KeyValuePair<string, string>> keyValues);

        /// <summary>
        /// 从缓存获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <returns></returns>
        string StringGet(string key);

        /// <summary>
        /// The result matches listKey by position, with null for a missing key.
        /// </summary>
        string[] StringGet(List<string> listKey);

        /// <summary>
        /// 从缓存获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <returns></returns>
        T StringGet<T>(string key);

        /// <summary>
        /// 自增
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        double StringIncrement(string key, double val = 1);

        /// <summary>
        /// 自减
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        double StringDecrement(string key, double val = 1);
        #endregion 同步方法

        #region 异步方法
        /// <summary>
        /// 存储数据到缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <param name="value">值</param>
        /// <param name="cacheTime">过期时长</param>
        /// <returns></returns>
        Task<bool> StringSetAsync(string key, string value, TimeSpan? expiry = null, When when = When.Always);

        Task<bool> StringSetAsync(List<KeyValuePair<string, string>> keyValues);


        /// <summary>
        /// 从缓存获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <returns></returns>
        Task<string> StringGetAsync(string key);
        /// <summary>
        /// 从缓存获取数据
        /// </summary>
        /// <typeparam name="?"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<string[]> StringGetAsync(List<string> listKey);

        /// <summary>
        /// 从缓存获取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">缓存Key</param>
        /// <returns></returns>
        Task<T> StringGetAsync<T>(string key);

        /// <summary>
        /// 自增
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<double> StringIncrementAsync(string key, double val = 1);

        /// <summary>
        /// The expiry span and the When condition apply to the counter key itself.
        /// </summary>
        Task<double> StringIncrementAsync(string key, double val, TimeSpan span, When when = When.Always);

        /// <summary>
        /// The same as the increment overload, with the value subtracted instead.
        /// </summary>
        Task<double> StringDecrementAsync(string key, double val, TimeSpan span, When when = When.Always);

        /// <summary>
        /// Equivalent to incrementing by -val.
        /// </summary>
        Task<double>StringDecrementAsync(string key, double val = 1);
        #endregion 异步方法

    }
}
