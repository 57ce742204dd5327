/*
 * Aspect attribute that makes the members it is woven into run one at a time per attribute
 * instance. OnEnter takes a monitor on a lock object held by the attribute, and OnExit releases
 * it. It applies to static and instance members, non-public ones and property accessors, and
 * reports Priority 992.
 */
using System;
using Selvadex.Core.Aspects;
using System.Threading;

namespace Selvadex.Core.Threading.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    [Serializable]
    public class SynchronizedAttribute : BoundaryMethodAspect
    {
        public SynchronizedAttribute()
            : base(MethodBoundaryStage.TryFinally)
        {
            multiTarget = MultiTarget.Static | MultiTarget.Instance;
            multiTargetAttributes = MultiTargetAttributes.IncludeNonPublicMembers |
                                    MultiTargetAttributes.IncludeGetters |
                                    MultiTargetAttributes.IncludeSetters |
                                    MultiTargetAttributes.IncludeSetters;
        }

        public const int SYNCHRONIZED_PRIORITY = 992;

        public override int Priority
        {
            get
            {
                return SYNCHRONIZED_PRIORITY;
            }
        }

        [NonSerialized]
        private object lockObject;

        public override void OnEnter(MethodExecutionEventArgs e)
        {
            // CompareExchange stores the new object only while the field is still null, so threads
            // racing on first entry all lock the same object; after deserialization the
            // NonSerialized field is null and is created again here.
            if (lockObject == null)
                Interlocked.CompareExchange(ref lockObject, new object(), null);

            // Monitor is reentrant, so the same thread can enter nested synchronized calls on this
            // lock without blocking.
            Monitor.Enter(lockObject);
        }

        public override void OnExit(MethodExecutionEventArgs e)
        {
            Monitor.Exit(lockObject);
        }

    }
}
