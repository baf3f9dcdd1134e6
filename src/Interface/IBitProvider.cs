using System.Threading.Tasks;

namespace VisionFramework.CSRedis.Interface
{
    #region 位图
    /// <summary>
    /// 位图
    /// </summary>
    public interface IBitProvider
    {
        /// <summary>
        /// 在key所对应value值的offset通过value比特位置更改为value值
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="offset">偏移量</param>
        /// <param name="value">比特位置</param>
        /// <returns></returns>
        bool SetBit(string key, uint offset, bool value);
        /// <summary>
        /// 用来返回位图字符串指定范围内第一个被设置为1或者0的bit位。
        /// 返回的位置为字符串范围内的绝对位置而不绝对起始位置。不存在返回-1
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="bit">查找的位置</param>
        /// <param name="start">开始查找的位置</param>
        /// <param name="end">结束的位置</param>
        long GetBitPos(string key, bool bit, long? start = null, long? end = null);
        /// <summary>
        /// 获取key对应值的offset位的比特位
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="offset">偏移量</param>
        /// <returns></returns>
        bool GetBit(string key, uint offset);
        /// <summary>
        /// 获取offset范围对应value值中比特位为1的数量
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="start">开始位的比特位</param>
        /// <param name="end">结束位的比特位</param>
        long GetBitCount(string key, long start, long end);

        /// <summary>
        /// 在key所对应value值的offset通过value比特位置更改为value值
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="offset">偏移量</param>
        /// <param name="value">比特位置</param>
        /// <returns></returns>
        Task<bool> SetBitAsync(string key, uint offset, bool value);
        /// <summary>
        /// 用来返回位图字符串指定范围内第一个被设置为1或者0的bit位。
        /// 返回的位置为字符串范围内的绝对位置而不绝对起始位置。不存在返回-1
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="bit">查找的位置</param>
        /// <param name="start">开始查找的位置</param>
        /// <param name="end">结束的位置</param>
        Task<long> GetBitPosAsync(string key, bool bit, long? start = null, long? end = null);
        /// <summary>
        /// 获取key对应值的offset位的比特位
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="offset">偏移量</param>
        /// <returns></returns>
        Task<bool> GetBitAsync(string key, uint offset);
        /// <summary>
        /// 获取offset范围对应value值中比特位为1的数量
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="start">开始位的比特位</param>
        /// <param name="end">结束位的比特位</param>
        Task<long> GetBitCountAsync(string key, long start, long end);
    }
    #endregion
}
