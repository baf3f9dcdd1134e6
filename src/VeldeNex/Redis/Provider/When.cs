/*
 * Condition taken by the StringSet overloads: Always, NotExists or Exists.
 */
namespace VeldeNex.Redis.Provider
{
    public enum When
    {
        Always,
        NotExists,
        Exists
    }
}
