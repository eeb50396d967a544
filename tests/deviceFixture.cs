using System;
using frigoDevice;
using Xunit;

// The stand-in holds port 502: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace frigoTests
{
    /// <summary>
    /// Starts the stand-in refrigerator with a refrigerator's registers before each test, and
    /// switches it off after.
    /// </summary>
    public abstract class deviceFixture : IDisposable
    {
        protected const string IP = "127.0.0.1";
        protected frigoSlave device = new frigoSlave();

        protected deviceFixture()
        {
            foreach (string item in "0223=1 0104=-185 021F=0 0101=0 0300=FR-0042 0308=FX-200".Split(' '))
                device.set(item);
        }

        public void Dispose()
        {
            device.stop();
        }
    }
}
