// Stand-in for Unity.Jobs, UnityEngine.Jobs and Unity.Burst: IJob, IJobParallelForTransform, JobHandle, the
// Schedule extension methods, TransformAccessArray / TransformAccess, and [BurstCompile] (a marker only).
// A scheduled job runs right away on the calling thread: Execute is called on the scheduled job copy once (IJob) or
// for every transform index in order (IJobParallelForTransform), and the returned handle is already complete.
// TransformAccess reads and writes its Transform directly, so jobs move real transforms.
using System;

namespace Unity.Burst
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
    public sealed class BurstCompileAttribute : Attribute
    {
    }
}

namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    /// <summary>Handle to a scheduled job. Jobs run when scheduled, so every handle is complete.</summary>
    public struct JobHandle
    {
        public bool IsCompleted => true;

        /// <summary>Waits for the job; it already ran when it was scheduled.</summary>
        public void Complete()
        {
        }
    }

    public static class IJobExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default) where T : struct, IJob
        {
            dependsOn.Complete();
            jobData.Execute();
            return new JobHandle();
        }
    }
}

namespace UnityEngine.Jobs
{
    public interface IJobParallelForTransform
    {
        void Execute(int index, TransformAccess transform);
    }

    /// <summary>The transforms a parallel transform job works on, in order.</summary>
    public struct TransformAccessArray : IDisposable
    {
        private Transform[] _transforms;

        public TransformAccessArray(Transform[] transforms, int desiredJobCount = -1)
        {
            _transforms = (Transform[])transforms.Clone();
        }

        public int length => Transforms.Length;

        public Transform this[int index] => Transforms[index];

        private Transform[] Transforms =>
            _transforms ?? throw new ObjectDisposedException("TransformAccessArray", "The TransformAccessArray has been deallocated");

        public void Dispose()
        {
            if (_transforms == null)
                throw new ObjectDisposedException("TransformAccessArray", "The TransformAccessArray has already been deallocated");
            _transforms = null;
        }
    }

    /// <summary>A job's view of one Transform; reads and writes go straight to that Transform.</summary>
    public struct TransformAccess
    {
        private readonly Transform _transform;

        internal TransformAccess(Transform transform)
        {
            _transform = transform;
        }

        public Vector3 position
        {
            get => _transform.position;
            set => _transform.position = value;
        }

        public Quaternion rotation
        {
            get => _transform.rotation;
            set => _transform.rotation = value;
        }

        public Quaternion localRotation
        {
            get => _transform.localRotation;
            set => _transform.localRotation = value;
        }
    }

    public static class IJobParallelForTransformExtensions
    {
        /// <summary>
        /// Runs Execute for every transform of the array, in index order. A null or destroyed transform gets no
        /// Execute call (there is no valid transform to hand the job); the other indices are unchanged.
        /// </summary>
        public static Unity.Jobs.JobHandle Schedule<T>(this T jobData, TransformAccessArray transforms,
            Unity.Jobs.JobHandle dependsOn = default) where T : struct, IJobParallelForTransform
        {
            dependsOn.Complete();
            for (int i = 0; i < transforms.length; i++)
            {
                Transform transform = transforms[i];
                if (transform == null) continue;
                jobData.Execute(i, new TransformAccess(transform));
            }
            return new Unity.Jobs.JobHandle();
        }
    }
}
