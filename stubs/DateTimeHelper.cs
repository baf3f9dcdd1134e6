// Stand-in for the maker's VisionFramework.Tools package (DateTime.ToUnixTimeStamp), which no
// registry serves: only the member the library calls.
namespace VisionFramework.Tools.Helper
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Unix seconds; a Utc DateTime is taken as UTC, any other kind as local time.
        /// </summary>
        public static long ToUnixTimeStamp(this DateTime dateTime) => new DateTimeOffset(dateTime).ToUnixTimeSeconds();
    }
}
