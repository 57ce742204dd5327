/*
 * Describes one column of a table for display: its name, visibility, width, position, format and
 * formatter. It gets entity type, resource base name and resource assembly from the owning
 * TableUIMetadata. The column name serves three purposes: it is the reflection path used to read
 * values and the column type, and it is part of the caption and description resource keys. The
 * copy constructor also takes Formatter, Format and Width when the source is an IColumnUIMetadata.
 */
using System;
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Metadata
{
    public class ColumnUIMetadata : UIMetadata, IColumnUIMetadata
    {
        #region Fields
        /// <summary>
        /// Set once at construction, so every resource default and the entity type always come from
        /// the same table.
        /// </summary>
        private readonly TableUIMetadata owner;
        private string columnName;
        #endregion
        
        #region Constructors
        [Assert]
        protected internal ColumnUIMetadata(TableUIMetadata owner, string columnName)
        {
            this.owner = owner;
            ColumnName = columnName;
            Visible = true;
            ColumnIndex = -1;
        }

        [Assert]
        protected internal ColumnUIMetadata(TableUIMetadata owner, string columnName, UIMetadata uiMetadata)
            : base(uiMetadata, true)
        {
            // Visible and ColumnIndex are reset below even when copying, so only formatting
            // settings and width carry over from the source.
            var columnMetadata = uiMetadata as IColumnUIMetadata;
            this.owner = owner;
            ColumnName = columnName;
            Visible = true;
            ColumnIndex = -1;
            if (columnMetadata != null)
            {
                Formatter = columnMetadata.Formatter;
                Format = columnMetadata.Format;
                Width = columnMetadata.Width;
            }
        }
        #endregion

        #region Properties

        public TableUIMetadata Owner
        {
            [DebuggerStepThrough]
            get { return owner; }
        }

        public virtual string ColumnName
        {
            get { return columnName; }
            [Assert]
            set { columnName = value; }
        }

        public IMemberFormatter Formatter { get; set; }

        public string Format { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public int ColumnIndex { get; set; }
        #endregion

        #region Methods
        public virtual Type ColumnType
        {
            get
            {
                // Resolves ColumnName as a property path on the owner's entity type, public or
                // non-public, so a nested name such as "Customer.Name" yields the type of the
                // final property.
                return PropertyUtils.FindPropertyByPath(Owner.EntityType, ColumnName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).PropertyType;
            }
        }

        public string FormatValue(object value)
        {
            if (Formatter == null)
            {
                // A new DefaultFormatter is built on each call when no formatter is set, and
                // Format is passed through unchanged in both branches.
                return new DefaultFormatter().Format(Format, value, null);
            }
            return Formatter.Format(Format, value, null);
        }

        public virtual object GetValue(object entity)
        {
            return PropertyUtils.GetPropertyValue(entity, ColumnName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        }

        protected override string DefaultResourceBaseName
        {
            get { return owner.ResourceBaseName; }
        }

        protected override string DefaultCaptionResourceKey
        {
            // For entity type Shop.Order and column Total the key is "Shop.Order.Total.CAPTION".
            get { return string.Format("{0}.{1}.CAPTION", Owner.EntityType.FullName, ColumnName); }
        }

        protected override string DefaultDescriptionResourceKey
        {
            get { return string.Format("{0}.{1}.DESCRIPTION", Owner.EntityType.FullName, ColumnName); }
        }

        protected override System.Reflection.Assembly DefaultResourceAssembly
        {
            get { return Owner.ResourceAssembly; }
        }
        #endregion
    }
}
