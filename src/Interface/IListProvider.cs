using System.Collections.Generic;
using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// List相关操作
    /// </summary>
    public interface IListProvider
    {
        #region 同步方法

        /// <summary>
        /// List中移除数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        void ListRemove<T>(string key, T value);

        /// <summary>
        /// 获取List中的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        List<T> ListRange<T>(string key);

        /// <summary>
        /// List右侧推入数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void ListRightPush<T>(string key, T value);

        /// <summary>
        /// 移除并从List中获取最右侧的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        T ListRightPop<T>(string key);

        /// <summary>
        /// List左侧推入数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        void ListLeftPush<T>(string key, T value);


        /// <summary>
        /// 移除并从List中获取最左侧的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        T ListLeftPop<T>(string key);

        /// <summary>
        /// 获取集合中数量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        long ListLength(string key);

        #endregion 同步方法

        #region 异步方法
        /// <summary>
        /// List中移除数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        Task<long> ListRemoveAsync<T>(string key, T value);
        /// <summary>
        /// 获取List中的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<List<T>> ListRangeAsync<T>(string key);


        /// <summary>
        /// List右侧推入数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        Task<long> ListRightPushAsync<T>(string key, T value);

        /// <summary>
        /// 移除并从List中获取最右侧的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<T> ListRightPopAsync<T>(string key);


        /// <summary>
        /// List左侧推入数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        Task<long> ListLeftPushAsync<T>(string key, T value);

        /// <summary>
        /// 移除并从List中获取最左侧的数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<T> ListLeftPopAsync<T>(string key);

        /// <summary>
        /// 获取集合中数量
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        Task<long> ListLengthAsync(string key);
        #endregion 异步方法
    }
}
