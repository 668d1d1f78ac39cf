/*
 * Names two search timings, instant and delayed, as a plain enum.
 */
using System.Data.SQLite;
using System.Windows.Threading;

namespace MinecraftPlaces
{
    public enum SearchMode
    {
        Instant,
        Delayed
    }
}
