/*
 * Builds Redis providers that all share one database number and host string, taken from
 * RedisCacheOptions and replaceable later. Construction also sets the global key prefix from
 * InstanceName, which AddSysCustomKey falls back on. CreateGlobalId combines a string provider and
 * a key provider to make ids from the server clock and a counter that expires or resets.
 */
using Microsoft.Extensions.Options;
using VeldeNex.Redis.Provider;
using VisionFramework.CSRedis.Interface;
using VisionFramework.CSRedis.Options;
using VisionFramework.Log.Manager;
using VisionFramework.Tools.Helper;
using System.Diagnostics;
using System.Globalization;

namespace VisionFramework.CSRedis.Provider
{
    public class RedisProviderFactory : IRedisProviderFactory
    {
       
        private int _dbNum { get; set; }
        private string _readWriteHost { get; set; }
        private readonly object m_pLockObj = new object();

        public RedisProviderFactory(IOptions<RedisCacheOptions> options)
        {
            // A null DefaultDatabase becomes database 0.
            _dbNum = options.Value.DefaultDatabase.GetValueOrDefault();
            _readWriteHost = options.Value.Configuration;
            RedisClient.SetSysCustomKey(options.Value.InstanceName);
            LogManager.Log.GetLogger("RedisProviderFactory").Debug($"[ProviderFactory构造] 构造一次，当前时间：{DateTime.Now},StackTrace:{new StackTrace().ToString()}");
        }

        public IListProvider CreateListProvider()
        {
            // Each call returns a new provider, whose client comes from RedisClient rather than
            // from a connection of its own.
            return new ListProvider(_dbNum, _readWriteHost);
        }

        public IHashProvider CreateHashProvider()
        {
            return new HashProvider(_dbNum, _readWriteHost);
        }

        public IZSetProvider CreateZSetProvider()
        {
            return new ZSetProvider(_dbNum, _readWriteHost);
        }

        public IStringProvider CreateStringProvider()
        {
            return new StringProvider(_dbNum, _readWriteHost);
        }

        public IKeyProvider CreateKeyProvider()
        {
            return new KeyProvider(_dbNum, _readWriteHost);
        }

        public void ChangeProviderFactory(string instanceName, string connection, int dbNum = 0)
        {
            // Only providers created after this call see the new host and database; those already
            // handed out keep theirs.
            _readWriteHost = connection;
            _dbNum = dbNum;
        }

        public ISubscriberProvider CreateSubscriberProvider()
        {
           return new SubscribeProvider(_dbNum,_readWriteHost);
        }

        public IQueueProvider CreteQueueProvider()
        {
            return new QueueProvider(_dbNum, _readWriteHost);
        }

        public IBitProvider CreteBitProvider()
        {
            return new BitProvider(_dbNum, _readWriteHost);
        }


        /// <summary>
        /// 创建全局ID生成
        /// </summary>
        /// <param name="key">redis key</param>
        /// <param name="keyExpireTime">key过期时间</param>
        /// <param name="incrementValue">自增步长</param>
        /// <param name="supply">自增部分左侧补0后的长度</param>
        /// <returns></returns>
        public string CreateGlobalId(string key, TimeSpan keyExpireTime, int incrementValue, int supply = 6)

        {
            var stringProvider = CreateStringProvider();
            // The left part of the id comes from the clock of the first server node, not from this
            // machine.
            var timeStamp = ((BaseProvider)stringProvider).GetServerTime().ToUnixTimeStamp();//返回时间戳

            key = ((BaseProvider)stringProvider).AddSysCustomKey(key);

            // Written only when the key is absent, so the counter starts at 0 and gets its expiry
            // once; later increments keep that expiry.
            stringProvider.StringSet(key, "0", keyExpireTime, When.NotExists);
            double number = stringProvider.StringIncrement(key, incrementValue);

            var supplyNum = supplyZero(number.ToString(CultureInfo.InvariantCulture), supply);
            // Above 10000 the counter is deleted so that the next call recreates it at 0. The
            // second read under the lock skips the delete when another caller has already done it.
            // The lock belongs to this factory instance, so it only orders callers that share this
            // object.
            if (number > 10000)
            {
                lock (m_pLockObj)
                {
                    // double check
                    if (stringProvider.StringGet<int>(key) > 10000)
                    {
                        var keyProvider = CreateKeyProvider();
                        keyProvider.KeyDelete(key);
                    }
                }
            }
            // With counter 42 and supply 6 the result is the timestamp followed by 000042.
            return $"{timeStamp}{supplyNum}";
        }

        private string supplyZero(string num, int supply = 6)
        {
            // Pads with up to eight zeros; e.g. "42" with supply 6 needs 4, giving "000042". A
            // number already that long, or one that would need more than eight zeros, comes back
            // unchanged.
            if (num.Length >= supply) return num;
            var str = num;
            var i = supply - num.Length;
            switch (i)
            {
                case 1:
                    str = "0" + num;
                    break;
                case 2:
                    str = "00" + num;
                    break;
                case 3:
                    str = "000" + num;
                    break;
                case 4:
                    str = "0000" + num;
                    break;
                case 5:
                    str = "00000" + num;
                    break;
                case 6:
                    str = "000000" + num;
                    break;
                case 7:
                    str = "0000000" + num;
                    break;
                case 8:
                    str = "00000000" + num;
                    break;
                default:
                    break;
            }
            return str;
        }
    }
}
