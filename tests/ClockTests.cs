/*
 * Tests two timers that start from a given offset. IngameClock is checked for its text, its unit
 * breakdowns and its start, stop and reset behaviour around the offset. IngameStopWatch is checked
 * for adding the offset to its milliseconds and raw ticks.
 */
using System;
using System.Diagnostics;
using System.Threading;
using WelroRix.Unity.Clock;
using Xunit;

namespace WelroRix.Tests
{
	public class ClockTests
	{
		[Fact]
		public void Clock_StartsStopsAndResets_AroundItsOffset()
		{
			// 3725.5 s is 1 h, 2 min and 5.5 s. So the text reads 01:02:05:500, the whole seconds
			// are 3725, the seconds part is 5 and the whole minutes are 62.
			IngameClock clock = new IngameClock(TimeSpan.FromSeconds(3725.5), true);
			Assert.Equal("01:02:05:500", clock.ToString());
			Assert.Equal(3725, clock.iTotalSeconds());
			Assert.Equal(5, clock.iToSeconds());
			Assert.Equal(62, clock.iToMinutes());

			clock.Start();
			Assert.True(clock.bIsRunning);
			Thread.Sleep(30);
			clock.Stop();
			double dStopped = clock.dGetTotalSeconds();
			// About 30 ms of running must add at least 0.03 s to the 3725.5 s offset.
			Assert.InRange(dStopped, 3725.53, 3730);
			Thread.Sleep(10);
			Assert.Equal(dStopped, clock.dGetTotalSeconds());

			// Reset is expected to stop the clock and return Elapsed to the offset, not to zero.
			clock.Reset();
			Assert.False(clock.bIsRunning);
			Assert.Equal(TimeSpan.FromSeconds(3725.5), clock.Elapsed);
			Assert.Equal("00:00:00", new IngameClock().ToString());
		}

		[Fact]
		public void StopWatch_AddsTheOffsetInEachUnit()
		{
			IngameStopWatch stopWatch = new IngameStopWatch(TimeSpan.FromSeconds(1));
			Assert.Equal(1000, stopWatch.ElapsedMilliseconds);
			// ElapsedTicks counts in the stopwatch's own units, Frequency a second.
			Assert.Equal(Stopwatch.Frequency, stopWatch.ElapsedTicks);

			stopWatch.Start();
			Thread.Sleep(20);
			stopWatch.Stop();
			// Ticks turned back into seconds must match Elapsed to three places, and must hold the
			// 1 s offset plus the sleep.
			double dTickSeconds = (double)stopWatch.ElapsedTicks / Stopwatch.Frequency;
			Assert.Equal(stopWatch.Elapsed.TotalSeconds, dTickSeconds, 3);
			Assert.InRange(dTickSeconds, 1.02, 2);
		}
	}
}
