/*
 * The object the tests store and read back, as JSON {"A":n}.
 */
namespace VisionFramework.CSRedis.Tests
{
    public class Model
    {
        public int A { get; set; }
    }
}
