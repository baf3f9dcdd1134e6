/*
 * Connection settings that implement IOptions by returning themselves as Value, so an instance can
 * be passed wherever IOptions<RedisCacheOptions> is expected.
 */
using Microsoft.Extensions.Options;

namespace VisionFramework.CSRedis.Options
{
    public class RedisCacheOptions: IOptions<RedisCacheOptions>
    {

        public string Configuration { get; set; }

        public int? DefaultDatabase { get; set; }

        public string InstanceName { get; set; }

        public int ConnectTimeout { get; set; }

        public bool AllowAdmin { get; set; }

        public bool AbortOnConnectFail { get; set; } = false;

        RedisCacheOptions IOptions<RedisCacheOptions>.Value
        {
            get { return this; }
        }
    }
}
