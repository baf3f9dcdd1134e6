/*
 * Checks that the queue provider pops in push order and gives null when empty.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class QueueTests
    {
        private readonly Interface.IQueueProvider _queue = Redis.Factory().CreteQueueProvider();

        [Fact]
        public void PopsFirstInFirstOut()
        {
            var key = Redis.Key("queue");
            _queue.PushQueue(key, new Model { A = 1 });
            // PushQueue returns the queue's length after the push, here 2.
            Assert.Equal(2, _queue.PushQueue(key, new Model { A = 2 }));
            Assert.Equal(1, _queue.PopQueue<Model>(key).A);
            // The raw pop returns the stored JSON text.
            Assert.Equal("{\"A\":2}", _queue.PopQueue(key));
        }

        [Fact]
        public void PoppingAnEmptyQueueGivesNull()
        {
            var key = Redis.Key("queue");
            Assert.Null(_queue.PopQueue<Model>(key));
            Assert.Null(_queue.PopQueue(key));
        }
    }
}
