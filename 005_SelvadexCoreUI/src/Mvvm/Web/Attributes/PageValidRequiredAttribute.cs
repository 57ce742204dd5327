/*
 * Marks a method with a flag that defaults to true. GetAttribute reads it back from a method,
 * inherited declarations included, and returns null when the method carries none.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm.Web.Attributes {
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class PageValidRequiredAttribute : Attribute {
        public PageValidRequiredAttribute() : this(true) { }

        public PageValidRequiredAttribute(bool validRequired) {
            this.ValidRequired = validRequired;
        }

        public bool ValidRequired { get; set; }

        public static PageValidRequiredAttribute GetAttribute(MethodBase method) {
            var attributes = method.GetCustomAttributes(typeof(PageValidRequiredAttribute), true);
            // AllowMultiple is false, so at most one instance is expected and the first one found
            // is returned.
            return attributes.Length == 0 ? null : (PageValidRequiredAttribute)attributes[0];
        }
    }
}
