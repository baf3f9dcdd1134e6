/*
 * Subscribes handlers to Redis channels and publishes values as text. Each subscription is kept by
 * channel name so it can be ended later. Channel names are used as given, without the key prefix.
 */
using VisionFramework.CSRedis.Interface;

namespace VisionFramework.CSRedis.Provider
{
    public class SubscribeProvider : BaseProvider, ISubscriberProvider
    {

        public void Subscribe(string subChannel, Action<string, global::CSRedis.CSRedisClient.SubscribeMessageEventArgs> handler = null)
        {
            // Storing by channel replaces any earlier entry for that name, so a later Unsubscribe
            // reaches only the newest subscription.
            _subscribes[subChannel] = _conn.Subscribe((subChannel, (msg =>
            {
                if (handler is null)
                {
                    // With no handler, messages are only written to the console.
                    Console.WriteLine(subChannel + " 订阅收到消息：" + msg.Body);
                }
                else
                {
                    handler(subChannel, msg);
                }
            })));
        }

        public long Publish<T>(string channel, T msg)
        {
            // Values go through ConvertJson; Redis replies with the number of subscribers that
            // received the message.
            return _conn.Publish(channel, ConvertJson(msg));
        }

        /// <summary>
        /// The subscription this provider holds for each channel.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, global::CSRedis.CSRedisClient.SubscribeObject> _subscribes = new System.Collections.Concurrent.ConcurrentDictionary<string, global::CSRedis.CSRedisClient.SubscribeObject>();

        public void Unsubscribe(string channel)
        {
            if (_subscribes.TryRemove(channel, out var subscribe)) subscribe.Unsubscribe();
        }

        public void UnsubscribeAll()
        {
            // Keys is a snapshot, so removing entries inside the loop is allowed.
            foreach (var channel in _subscribes.Keys) Unsubscribe(channel);
        }

        public SubscribeProvider(int dbNum, string readWriteHosts) : base(dbNum, readWriteHosts) { }
    }
}
