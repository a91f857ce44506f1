/*
 * Wraps an IngameStopWatch whose readings add a starting offset to the time counted while running,
 * and offers the result as a TimeSpan, as whole seconds or minutes, or as text. A clock made with
 * an offset reports that offset even before Start is called.
 */
using UnityEngine;
using System;

namespace WelroRix.Unity.Clock
{
    [Serializable]
    public class IngameClock
	{
        private IngameStopWatch m_stopWatch;

        private bool m_bShowMilliSeconds;

        public TimeSpan Elapsed
        {
            get
            {
                if (m_stopWatch == null)
                {
                    return TimeSpan.Zero;
                }

                return m_stopWatch.Elapsed;
            }
        }

        public bool bIsRunning => m_stopWatch.IsRunning;

        //=============================
        // METHOD
        //=============================
        public IngameClock()
        {
            m_stopWatch = new IngameStopWatch();
        }

        public IngameClock(TimeSpan _offset)
        {
            m_stopWatch = new IngameStopWatch(_offset);
        }

        public IngameClock(TimeSpan _offset, bool _bShowMilliSeconds)
        {
            m_stopWatch = new IngameStopWatch(_offset);
            m_bShowMilliSeconds = _bShowMilliSeconds;
        }

        //=============================
        // UTILITY
        //=============================
        public void Start()
        {
            m_stopWatch.Start();
        }

        public void Stop()
        {
            m_stopWatch.Stop();
        }

        public void Reset()
        {
            // Reset clears only the counted time and keeps the offset, so afterwards Elapsed
            // equals the offset again.
            m_stopWatch.Reset();
        }

        public double dGetTotalSeconds()
        {
            return m_stopWatch.Elapsed.TotalSeconds;
        }

        public override string ToString()
        {
            TimeSpan ts = m_stopWatch.Elapsed;
            if (m_bShowMilliSeconds == true)
            {
                return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }

            // Hours is the hours part of the span, so 25 hours shows as 01:00:00; in the branch
            // above, the milliseconds get at least two digits, so 7 ms shows 07 and 250 ms shows
            // 250.
            return string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        public int iTotalSeconds()
        {
            // The cast truncates, so 90.9 seconds gives 90.
            return (int)m_stopWatch.Elapsed.TotalSeconds;
        }

        public int iToSeconds()
        {
            // Only the seconds part within the minute, 0 to 59: 90 seconds gives 30 here but 90
            // from iTotalSeconds.
            return m_stopWatch.Elapsed.Seconds;
        }

        public int iToMinutes()
        {
            // Total minutes truncated: 90 seconds gives 1.
            return (int)m_stopWatch.Elapsed.TotalMinutes;
        }

        
    }
}
