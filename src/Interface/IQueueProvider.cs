namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// 普通队列
    /// </summary>
    public interface IQueueProvider
    {
        #region 同步

        /// <summary>
        /// 如队列操作
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="value"></param>
        long PushQueue<T>(string key, T item);

        /// <summary>
        /// 出队操作
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        T PopQueue<T>(string key);

        /// <summary>
        /// 出队操作
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        string PopQueue(string key);


        #endregion

    
    }
}
