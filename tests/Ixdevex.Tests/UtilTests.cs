/*
 * Tests for Sync, which passes one value between threads with a timeout, and for Set, a hash set.
 * The Set tests cover duplicate adds, growth from a small capacity, and removal from inside long
 * runs of colliding hash codes.
 */
using System;
using System.Linq;
using System.Threading;
using Ixdevex.Util;
using Xunit;

namespace Ixdevex.Tests
{
    public class SyncTests
    {
        [Fact]
        public void WaitReceivesWhatAnotherThreadSignals()
        {
            var sync = new Sync();
            // The 100 ms sleep lets Wait block before the signal arrives. The 10 s timeout only
            // bounds a failing run.
            var signaller = new Thread(() => { Thread.Sleep(100); sync.Signal("done"); });
            signaller.Start();

            object passed = sync.Wait(10000);

            signaller.Join();
            Assert.Equal("done", passed);
            Assert.False(sync.TimedOut);
        }

        [Fact]
        public void WaitTimesOutAndLateSignalIsIgnoredUntilReset()
        {
            var sync = new Sync();

            Assert.Null(sync.Wait(50));
            Assert.True(sync.TimedOut);
            // After a timeout, this signal is dropped: after Reset, Wait returns "again" and not
            // "late".
            sync.Signal("late");

            sync.Reset();
            Assert.False(sync.TimedOut);
            // A signal sent before Wait is kept, and the next Wait returns it.
            sync.Signal("again");
            Assert.Equal("again", sync.Wait());
        }
    }

    public class SetTests
    {
        /// <summary>Items whose hash codes collide in runs of ten, to build long probe chains.</summary>
        class Collider
        {
            readonly int value;
            public Collider(int value) { this.value = value; }
            public override int GetHashCode() { return value / 10; }
            public override bool Equals(object obj) { return obj is Collider && ((Collider)obj).value == value; }
        }

        [Fact]
        public void AddContainsAndRemoveAcrossGrowth()
        {
            var set = new Set<int>();
            // The 100 items run from -50 to 49, so negative hash values are included.
            int[] items = Enumerable.Range(-50, 100).ToArray();

            // AddRange returns how many items were new, so re-adding existing items counts 0.
            Assert.Equal(100, set.AddRange(items));
            Assert.Equal(0, set.AddRange(new[] { -50, 0, 49 }));
            foreach (int item in items.Where(i => i % 2 == 0))
                Assert.True(set.Remove(item));

            Assert.Equal(50, set.Count);
            Assert.All(items, i => Assert.Equal(i % 2 != 0, set.Contains(i)));
            Assert.False(set.Remove(0));
        }

        [Fact]
        public void RemoveInsideCollidingChainsKeepsTheRestReachable()
        {
            // A starting capacity of 8 forces the set to grow while 30 items are added. The items
            // hash to only three codes, 0, 1 and 2, with ten items on each.
            var set = new Set<Collider>(8);
            for (int i = 0; i < 30; i++)
                set.Add(new Collider(i));

            // Removes 0, 3, … 27, which is ten items spread through each colliding run, leaving
            // 20.
            for (int i = 0; i < 30; i += 3)
                Assert.True(set.Remove(new Collider(i)));

            Assert.Equal(20, set.Count);
            for (int i = 0; i < 30; i++)
                Assert.Equal(i % 3 != 0, set.Contains(new Collider(i)));
            // The test requires CheckSet to return null after these removals.
            Assert.Null(set.CheckSet());
        }
    }
}
