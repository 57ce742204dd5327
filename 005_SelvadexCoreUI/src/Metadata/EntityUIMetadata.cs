using System;
using System.Collections.Generic;
using System.Reflection;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Metadata
{
    public class EntityUIMetadata : UIMetadata
    {
        #region Events
        public event EventHandler MetadataChanged;
        #endregion

        #region Fields
        private readonly Type entityType;

        protected readonly IDictionary<string, MemberUIMetadata> membersMetadata = new Dictionary<string, MemberUIMetadata>();
        #endregion

        #region Constructors
        [Assert]
        public EntityUIMetadata(Type entityType)
        {
            this.entityType = entityType;
            EditMode = null;
        }

        public EntityUIMetadata(Type entityType, string caption)
            : this(entityType)
        {
            Caption = caption;
        }

        public EntityUIMetadata(Type entityType, string caption, string description)
            : this(entityType)
        {
            Caption = caption;
            Description = description;
        }

        public EntityUIMetadata(EntityUIMetadata source)
            : base(source, false)
        {
            entityType = source.entityType;
            EditMode = source.EditMode;
            foreach (var kvp in source.membersMetadata)
            {
                membersMetadata.Add(kvp.Key, new MemberUIMetadata(this, kvp.Value));
            }
        }
        #endregion

        #region Properties

        public Type EntityType
        {
            get { return entityType; }
        }

        public MemberEditMode? EditMode { get; set; }

        public IDictionary<string, MemberUIMetadata> Members
        {
            get { return membersMetadata; }
        }

        public MemberUIMetadata this[string memberName]
        {
            get
            {
                MemberUIMetadata result;
                Members.TryGetValue(memberName, out result);
                return result;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds the member to the metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName)
        {
            var mm = new MemberUIMetadata(this, memberName);
            membersMetadata.Add(memberName, mm);
            return mm;
        }

        /// <summary>
        /// Adds a metadata for member based on custom metadata.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="customMetadata">Custom metadata.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName, MemberUIMetadata customMetadata) {
            var mm = new MemberUIMetadata(this, memberName, customMetadata);
            membersMetadata.Add(memberName, mm);
            return mm;
        }

        /// <summary>
        /// Adds the member to the metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="caption">The caption.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName, string caption)
        {
            var mm = new MemberUIMetadata(this, memberName, caption);
            membersMetadata.Add(memberName, mm);
            return mm;
        }

        /// <summary>
        /// Adds the member to the metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName, string caption, string description)
        {
            var mm = new MemberUIMetadata(this, memberName, caption, description);
            membersMetadata.Add(memberName, mm);
            return mm;
        }

        /// <summary>
        /// Adds the member to the metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName, string caption, string description, int row, int column)
        {
            var mm = new MemberUIMetadata(this, memberName, caption, description, row, column);
            membersMetadata.Add(memberName, mm);
            return mm;
        }

        /// <summary>
        /// Adds the member to the metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberName">Name of the member.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="formatter">The formatter.</param>
        /// <returns>The metadata created.</returns>
        public virtual MemberUIMetadata AddMember(string memberName, string caption, string description, int row, int column, IMemberFormatter formatter)
        {
            var mm = new MemberUIMetadata(this, memberName, caption, description, row, column, formatter);
            membersMetadata.Add(memberName, mm);
            return mm;
        }
        
        /// <summary>
        /// Adds the member metadata. Supposed the method is used by designer only.
        /// </summary>
        /// <param name="memberUIMetadata">A custom metadata.</param>
        /// <returns>The metadata.</returns>
        public virtual MemberUIMetadata AddMember(MemberUIMetadata memberUIMetadata)
        {
            membersMetadata.Add(memberUIMetadata.MemberName, memberUIMetadata);
            return memberUIMetadata;
        }

        public void AddReferencedEntityMembers(string referencePath, EntityUIMetadata referenceEntityUIMetadata)
        {
            foreach (KeyValuePair<string, MemberUIMetadata> kvp in referenceEntityUIMetadata.Members)
                AddMember(referencePath + "." + kvp.Value.MemberName, kvp.Value);
        }

        [Assert]
        public virtual void RemoveMember([AssertNotNullEmpty] string memberName)
        {
            membersMetadata.Remove(memberName);
        }

        public virtual void PostMetadataChanged()
        {
            OnMetadataChanged();
        }

        [Log]
        public static EntityUIMetadata CreateDefault(Type entityType, bool allMembersHidden = false)
        {
            var attributes = entityType.GetCustomAttributes(typeof(IEntityUIMetadataAttribute), true);
            IEntityUIMetadataAttribute attribute = null;
            if (attributes.Length > 0)
                attribute = (IEntityUIMetadataAttribute)attributes[0];
            var res = attribute == null ? null : attribute.CreateMetadata(entityType);
            if (res != null && allMembersHidden)
            {
                foreach (var member in res.Members.Values)
                {
                    member.Visible = false;
                }
            }
            return res;
        }
        #endregion

        #region Overriden

        protected override string DefaultCaptionResourceKey
        {
            get
            {
                return EntityType.FullName + ".CAPTION";
            }
        }

        protected override string DefaultDescriptionResourceKey
        {
            get
            {
                return EntityType.FullName + ".DESCRIPTION";
            }
        }

        protected override Assembly DefaultResourceAssembly
        {
            get { return EntityType.Assembly; }
        }

        protected override string DefaultResourceBaseName
        {
            get { return EntityType.FullName; }
        }
        #endregion

        #region Event raisers

        protected virtual void OnMetadataChanged()
        {
            EventHandler handler = MetadataChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
    }
}
