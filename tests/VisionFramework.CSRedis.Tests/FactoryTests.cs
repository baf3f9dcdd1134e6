/*
 * Checks that keys are stored under InstanceName and that ChangeProviderFactory moves only
 * providers created afterwards to another database.
 */
using Xunit;

namespace VisionFramework.CSRedis.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void KeysLandUnderInstanceNameAndChangeProviderFactoryMovesLaterProviders()
        {
            var factory = Redis.Factory();
            var before = factory.CreateStringProvider();
            before.StringSet("factory:key", "db0");

            Assert.Equal("db0", Redis.Plain().Get(Redis.InstanceName + "factory:key"));

            // From here the factory builds providers on database 5; before was built earlier and
            // still reads database 0.
            factory.ChangeProviderFactory(null, Redis.Connection, 5);
            factory.CreateStringProvider().StringSet("factory:key", "db5");

            Assert.Equal("db5", Redis.Plain(5).Get(Redis.InstanceName + "factory:key"));

            // Providers share their connection's client: disposing one leaves the others working.
            ((IDisposable)Redis.Factory().CreateStringProvider()).Dispose();
            Assert.Equal("db0", before.StringGet("factory:key"));
        }
    }
}
