using System;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// Builds the typed providers over a single connection; ChangeProviderFactory switches which
    /// connection later providers use.
    /// </summary>
    public interface IRedisProviderFactory
    {
        /// <summary>
        /// 创建list
        /// </summary>
        /// <returns></returns>
        IListProvider CreateListProvider();

        /// <summary>
        /// 创建hash
        /// </summary>
        /// <returns></returns>
        IHashProvider CreateHashProvider();

        /// <summary>
        /// 创建ZSetProvider
        /// </summary>
        /// <returns></returns>
        IZSetProvider CreateZSetProvider();


        /// <summary>
        /// 创建StringProvider
        /// </summary>
        /// <returns></returns>
        IStringProvider CreateStringProvider();

        /// <summary>
        /// 创建KeyProvider
        /// </summary>
        /// <returns></returns>
        IKeyProvider CreateKeyProvider();

        /// <summary>
        /// 改变服务
        /// </summary>
        /// <param name="instanceName">实例名称(不使用)</param>
        /// <param name="connection">信息．示例．10.0.1.129:6379,defaultDatabase=6,password=your_password,poolsize=20,connecttimeout=25000,name=RedisClientName,keyPrefix=DOTNETCORE</param>
        /// <param name="dbNum"></param>
        void ChangeProviderFactory(string instanceName, string connection, int dbNum = 0);

       

        /// <summary>
        /// 发布订阅
        /// </summary>
        /// <returns></returns>
        ISubscriberProvider CreateSubscriberProvider();
        /// <summary>
        /// 生成全局id
        /// 根据分布式 生成
        /// </summary>
        /// <param name="key"></param>
        /// <param name="keyExpireTime">id有效期</param>
        /// <param name="incrementValue"></param>
        /// <param name="supply"></param>
        /// <returns></returns>
        string CreateGlobalId(string key, TimeSpan keyExpireTime, int incrementValue, int supply = 6);
        /// <summary>
        /// 创建普通队利
        /// </summary>
        /// <returns></returns>
        IQueueProvider CreteQueueProvider();
        /// <summary>
        /// 位图
        /// </summary>
        /// <returns></returns>
        IBitProvider CreteBitProvider();
    }
}
