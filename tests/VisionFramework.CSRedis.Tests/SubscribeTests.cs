/*
 * Checks that a subscribed handler receives published messages until Unsubscribe or
 * UnsubscribeAll, publishing again until the server reports the expected receiver count.
 */
using System.Collections.Concurrent;
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class SubscribeTests
    {
        private readonly Interface.ISubscriberProvider _pubsub = Redis.Factory().CreateSubscriberProvider();

        /// <summary>
        /// Publishes until the count of receivers is the expected one; subscribing and
        /// unsubscribing reach the server a moment after the call.
        /// </summary>
        private long PublishUntil(string channel, object message, Func<long, bool> receivers)
        {
            long count = 0;
            // Publish returns the number of receivers; the loop tries up to 50 times, 100 ms
            // apart, about five seconds, and returns the last count even if the condition never
            // held.
            for (var i = 0; i < 50 && !receivers(count = _pubsub.Publish(channel, message)); i++) Thread.Sleep(100);
            return count;
        }

        [Fact]
        public void HandlerReceivesUntilUnsubscribed()
        {
            var channel = Redis.Key("channel");
            var received = new BlockingCollection<string>();
            _pubsub.Subscribe(channel, (ch, msg) => received.Add(msg.Body));

            Assert.Equal(1, PublishUntil(channel, new Model { A = 1 }, n => n > 0));
            Assert.True(received.TryTake(out var body, 5000));
            // The object arrives as its JSON text in the message body.
            Assert.Equal("{\"A\":1}", body);

            _pubsub.Unsubscribe(channel);
            Assert.Equal(0, PublishUntil(channel, new Model { A = 2 }, n => n == 0));
            Assert.False(received.TryTake(out _, 300));
        }

        [Fact]
        public void UnsubscribeAllStopsEveryChannel()
        {
            var channels = new[] { Redis.Key("channel"), Redis.Key("channel") };
            var received = new BlockingCollection<string>();
            // This handler records the channel name instead of the body.
            foreach (var channel in channels) _pubsub.Subscribe(channel, (ch, msg) => received.Add(ch));
            foreach (var channel in channels) Assert.Equal(1, PublishUntil(channel, "hi", n => n > 0));

            _pubsub.UnsubscribeAll();
            foreach (var channel in channels) Assert.Equal(0, PublishUntil(channel, "hi", n => n == 0));
            // The pause lets messages published before the unsubscribe arrive; everything drained
            // must come from the two channels.
            Thread.Sleep(300);
            while (received.TryTake(out var ch)) Assert.Contains(ch, channels);
            // With no subscribers left, Publish counts 0 receivers and no message comes in.
            Assert.Equal(0, _pubsub.Publish(channels[0], "again"));
            Assert.False(received.TryTake(out _, 300));
        }
    }
}
