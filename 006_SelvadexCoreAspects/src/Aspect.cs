using System;

namespace Selvadex.Core.Aspects
{
    /// <summary>
    /// Base class of all aspects. The build-time weaver that applied them is not part of this code base:
    /// an aspect is a plain attribute whose handlers run where code calls them.
    /// </summary>
    [Serializable]
    public abstract class Aspect : Attribute
    {
        protected MultiTarget multiTarget = MultiTarget.AnyMethod;
        protected MultiTargetAttributes multiTargetAttributes = MultiTargetAttributes.Any;

        /// <summary>
        /// Gets the priority of the aspect; aspects with a higher priority enter first.
        /// </summary>
        public virtual int Priority
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// Kinds of members an aspect is multicast to.
    /// </summary>
    [Flags]
    public enum MultiTarget
    {
        Instance = 1,
        Static = 2,
        AnyMethod = Instance | Static,
        AttributeTargets = 4,
        All = AnyMethod | AttributeTargets
    }

    /// <summary>
    /// Visibility and accessor filters of members an aspect is multicast to.
    /// </summary>
    [Flags]
    public enum MultiTargetAttributes
    {
        IncludePublic = 1,
        IncludePrivate = 2,
        IncludeNonPublic = 4,
        IncludeNonPublicMembers = IncludePrivate | IncludeNonPublic,
        IncludeGetters = 8,
        IncludeSetters = 16,
        IncludeSetter = IncludeSetters,
        Managed = 32,
        InstancePublic = 64 | IncludePublic,
        Any = IncludePublic | IncludeNonPublicMembers | IncludeGetters | IncludeSetters | Managed,
        All = Any | InstancePublic
    }
}
