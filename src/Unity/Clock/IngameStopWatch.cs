using System.Diagnostics;
using System;

namespace WelroRix.Unity.Clock
{
    public class IngameStopWatch : Stopwatch
    {
        public TimeSpan StartOffset { get; private set; }
        public IngameStopWatch()
        {
        }

        public IngameStopWatch(TimeSpan _startOffset)
        {
            StartOffset = _startOffset;
        }

        public new TimeSpan Elapsed
        {
            // Offset is added even before Start or after Reset, so a fresh clock with a 90s offset
            // reads 90s.
            get { return base.Elapsed + StartOffset; }
        }

        public new long ElapsedMilliseconds
        {
            // Offset milliseconds are truncated, so sub-millisecond offset parts are dropped here.
            get { return base.ElapsedMilliseconds + (long)StartOffset.TotalMilliseconds; }
        }

        public new long ElapsedTicks
        {
            // Stopwatch ticks are timer ticks (Frequency a second), while TimeSpan ticks are
            // 100ns, so the offset is converted into timer ticks before it is added.
            get { return base.ElapsedTicks + (long)(StartOffset.Ticks * ((double)Frequency / TimeSpan.TicksPerSecond)); }
        }        
    }
}
