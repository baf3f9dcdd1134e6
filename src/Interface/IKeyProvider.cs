using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// 公共键相关操作
    /// </summary>
    public interface IKeyProvider
    {
        #region 同步方法

        /// <summary>
        /// 删除缓存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        bool KeyDelete(string key);

        /// <summary>
        /// 批量删除缓存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        long KeyDelete(List<string> keys);

        /// <summary>
        /// 判断key是否存在
        /// </summary>
        /// <param name="key">缓存Key</param>
        /// <returns></returns>
        bool KeyExists(string key);

        /// <summary>
        /// 重命名key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newKey"></param>
        /// <returns></returns>
        bool KeyRename(string key, string newKey);

        /// <summary>
        /// 设置Key的过期时间
        /// </summary>
        /// <returns></returns>
        bool KeyExpire(string key, TimeSpan? expiry = null);

        /// <summary>
        /// 查找所有符合给定模式( pattern)的key
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        List<string> Keys(string pattern);

        #endregion 同步方法

        #region 异步方法

        /// <summary>
        /// 查找所有符合给定模式( pattern)的key
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        Task<List<string>> KeysAsync(string pattern);
        /// <summary>
        /// 查找key的最后修改时间
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        long KeyLastTime(string key);
        /// <summary>
        /// 查找key的最后修改时间
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        Task<long> KeyLastTimeAsync(string key);

        #endregion 异步方法
    }
}
