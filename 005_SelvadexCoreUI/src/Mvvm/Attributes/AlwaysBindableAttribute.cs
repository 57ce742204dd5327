/*
 * Marks a field or property with a bindable flag that subclasses inherit, at most once per member.
 * The parameterless form sets the flag to true.
 */
using System;

namespace Selvadex.Core.UI.Mvvm.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AlwaysBindableAttribute : Attribute
    {
        #region Constructors
        public AlwaysBindableAttribute()
        {
            Bindable = true;
        }

        public AlwaysBindableAttribute(bool bindable)
        {
            Bindable = bindable;
        }
        #endregion

        #region Properties
        public bool Bindable { get; set; }
        #endregion
    }
}
