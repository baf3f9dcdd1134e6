using CSRedis;
using System;

namespace VisionFramework.CSRedis.Interface
{
    /// <summary>
    /// Subscribing ties handlers to channels; Unsubscribe stops only the channel it is given.
    /// </summary>
    public interface ISubscriberProvider
    {
        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="subChannel"></param>
        /// <param name="handler"></param>
        void Subscribe(string subChannel, Action<string, CSRedisClient.SubscribeMessageEventArgs> handler = null);
        /// <summary>
        /// 发布
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="channel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        long Publish<T>(string channel, T msg);

        /// <summary>
        /// Stops delivery for this channel only; other subscriptions keep running.
        /// </summary>
        void Unsubscribe(string channel);
        /// <summary>
        /// 取消所有订阅
        /// </summary>
        void UnsubscribeAll();
    }
}
