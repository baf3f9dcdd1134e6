// Usage: dotnet run --project example -- "127.0.0.1:6379"
using VisionFramework.CSRedis.Options;
using VisionFramework.CSRedis.Provider;

// Without a connection string argument the program prints its usage to standard error and exits
// with code 1.
if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <redis connection string>");
    return 1;
}

// Every key the providers write is stored under the InstanceName prefix, so "greeting" lands in
// database 0 as "example:greeting".
var factory = new RedisProviderFactory(new RedisCacheOptions
{
    Configuration = args[0],
    DefaultDatabase = 0,
    InstanceName = "example:"
});

var strings = factory.CreateStringProvider();
strings.StringSet("greeting", "hello", TimeSpan.FromMinutes(1));
Console.WriteLine($"string: {strings.StringGet("greeting")}");

var queue = factory.CreteQueueProvider();
queue.PushQueue("jobs", new { Id = 1 });
queue.PushQueue("jobs", new { Id = 2 });
// The queue pops first in, first out, so this prints the first item as JSON, {"Id":1}.
Console.WriteLine($"queue pop: {queue.PopQueue("jobs")}");

var zset = factory.CreateZSetProvider();
zset.SortedSetAdd("scores", "bob", 20);
zset.SortedSetAdd("scores", (10m, "alice"), (30m, "carol"));
Console.WriteLine($"sorted set: {string.Join(", ", zset.SortedSetRange("scores", 0, -1))}");

// Both calls use the same key, so the second id carries the next counter value.
Console.WriteLine($"global id: {factory.CreateGlobalId("order-id", TimeSpan.FromMinutes(1), 1)}");
Console.WriteLine($"global id: {factory.CreateGlobalId("order-id", TimeSpan.FromMinutes(1), 1)}");
return 0;
