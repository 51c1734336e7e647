// Stand-in for Unity.Profiling: ProfilerRecorder and ProfilerRecorderSample. There is no profiler here, so a recorder
// has no samples: its values read zero and it copies no samples out.
using System;

namespace Unity.Profiling
{
    public struct ProfilerRecorderSample
    {
        public long Value { get; }
    }

    public struct ProfilerRecorder : IDisposable
    {
        public long CurrentValue => 0;

        public long LastValue => 0;

        /// <summary>How many samples the recorder keeps; nothing is recorded here.</summary>
        public int Capacity => 0;

        /// <summary>Copies up to destSize samples into dest and returns how many were copied.</summary>
        public unsafe int CopyTo(ProfilerRecorderSample* dest, int destSize, bool reset = false)
        {
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
