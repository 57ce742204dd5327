using System;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm.Web.Attributes
{
    /// <summary>
    /// Attribute for IPageController Query String property mapping
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class QueryStringAttribute : Attribute
    {
        /// <summary>
        /// Query string value access should be auto named by property/field name
        /// </summary>
        public QueryStringAttribute()
        {
            this.IsRequired = true;
        }

        /// <summary>
        /// Query string value acces should be named by Key property
        /// </summary>
        public QueryStringAttribute(string key)
        {
            this.Key = key;
            this.IsRequired = true;
        }

        /// <summary>
        /// Query string key access or name for model loading during UserChanged Page state
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Whether should be the query string value required for mapping to model
        /// </summary>
        public bool IsRequired { get; set; }

        public static QueryStringAttribute GetAttribute(PropertyInfo property) {
            var attributes = property.GetCustomAttributes(typeof(QueryStringAttribute), true);
            return attributes.Length == 0 ? null : (QueryStringAttribute)attributes[0];
        
        }

        public static QueryStringAttribute GetAttribute(FieldInfo field) {
            var attributes = field.GetCustomAttributes(typeof(QueryStringAttribute), true);
            return attributes.Length == 0 ? null : (QueryStringAttribute)attributes[0];
        }
    }
}
