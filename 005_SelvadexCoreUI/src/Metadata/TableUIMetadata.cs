/*
 * Describes a table for the UI as an ordered list of column metadata for an entity type, with
 * caption and description looked up in that type's assembly under its full name. Columns are added
 * at the end or inserted at an index. They can be new ColumnUIMetadata objects or existing column
 * metadata such as MemberUIMetadata, and they can be found by position or by column name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Базовый класс описаний полей пользовательского интерфейса таблиц
    /// </summary>
    public class TableUIMetadata : UIMetadata
    {
        private readonly Type entityType;

        /// <summary>
        /// List order is column order. These methods do not check for duplicate names or for the
        /// same object added twice.
        /// </summary>
        protected readonly List<IColumnUIMetadata> columnsMetadata = new List<IColumnUIMetadata>();

        public TableUIMetadata(Type entityType)
        {
            this.entityType = entityType;
        }

        public TableUIMetadata(Type entityType, string caption)
        {
            Caption = caption;
            this.entityType = entityType;
        }

        public Type EntityType
        {
            [DebuggerStepThrough]
            get { return entityType; }
        }

        public IEnumerable<IColumnUIMetadata> Columns
        {
            get { return columnsMetadata; }
        }

        public int ColumnsCount
        {
            get { return columnsMetadata.Count; }
        }

        public IColumnUIMetadata this[int index]
        {
            get { return columnsMetadata[index]; }
            set { columnsMetadata[index] = value; }
        }

        public IColumnUIMetadata this[string columnName]
        {
            // Returns the first column with that name, or null if none matches.
            get { return columnsMetadata.FirstOrDefault(c => c.ColumnName == columnName); }
        }

        public ColumnUIMetadata AddColumn(string columnName)
        {
            var column = new ColumnUIMetadata(this, columnName);
            columnsMetadata.Add(column);
            return column;
        }

        public ColumnUIMetadata AddColumn(string columnName, UIMetadata customMetadata)
        {
            var column = new ColumnUIMetadata(this, columnName, customMetadata);
            columnsMetadata.Add(column);
            return column;
        }

        /// <summary>
        /// The member metadata is stored as given, so its ColumnIndex is not set here.
        /// </summary>
        public MemberUIMetadata AddColumn(MemberUIMetadata memberUIMetadata)
        {
            columnsMetadata.Add(memberUIMetadata);
            return memberUIMetadata;
        }

        /// <summary>
        /// ColumnIndex takes the requested index even when the column is appended, so with two
        /// columns, InsertColumn(5, "x") puts it at position 2 with ColumnIndex 5. Columns after an
        /// insert point keep their old ColumnIndex. A negative index makes List.Insert throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ColumnUIMetadata InsertColumn(int index, string columnName)
        {
            var column = new ColumnUIMetadata(this, columnName);
            column.ColumnIndex = index;
            if (index > columnsMetadata.Count)
                columnsMetadata.Add(column);
            else
                columnsMetadata.Insert(index, column);
            return column;
        }

        public ColumnUIMetadata InsertColumn(int index, string columnName, int width)
        {
            var column = new ColumnUIMetadata(this, columnName);
            column.ColumnIndex = index;
            column.Width = width;
            if (index > columnsMetadata.Count)
                columnsMetadata.Add(column);
            else
                columnsMetadata.Insert(index, column);
            return column;
        }

        public ColumnUIMetadata InsertColumn(int index, string columnName, UIMetadata customMetadata)
        {
            var column = new ColumnUIMetadata(this, columnName, customMetadata);
            column.ColumnIndex = index;
            if (index > columnsMetadata.Count)
                columnsMetadata.Add(column);
            else
                columnsMetadata.Insert(index, column);
            return column;
        }

        /// <summary>
        /// Uses the same placement as the other overloads, but overwrites ColumnIndex on the given
        /// metadata.
        /// </summary>
        public IColumnUIMetadata InsertColumn(int index, IColumnUIMetadata memberUIMetadata)
        {
            memberUIMetadata.ColumnIndex = index;
            if (index > columnsMetadata.Count)
                columnsMetadata.Add(memberUIMetadata);
            else
                columnsMetadata.Insert(index, memberUIMetadata);
            return memberUIMetadata;
        }

        protected override string DefaultResourceBaseName
        {
            get { return EntityType.FullName; }
        }

        /// <summary>
        /// For an entity type Shop.Order, the caption key is "Shop.Order.CAPTION" and the
        /// description key is "Shop.Order.DESCRIPTION".
        /// </summary>
        protected override string DefaultCaptionResourceKey
        {
            get { return EntityType.FullName + ".CAPTION"; }
        }

        protected override string DefaultDescriptionResourceKey
        {
            get { return EntityType.FullName + ".DESCRIPTION"; }
        }

        protected override Assembly DefaultResourceAssembly
        {
            get { return EntityType.Assembly; }
        }
    }
}
