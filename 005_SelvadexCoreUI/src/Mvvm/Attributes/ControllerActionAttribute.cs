/*
 * Names the controller action tied to a field or property. Only an attribute declared directly on
 * the member counts, because inheritance is off both for the attribute and for the lookup.
 */
using System;
using System.Reflection;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class ControllerActionAttribute : Attribute
    {
        #region Fields

        private string actionName;

        #endregion

        #region Constructors

        public ControllerActionAttribute(string actionName)
        {
            ActionName = actionName;
        }

        #endregion

        #region Properties
        public string ActionName
        {
            get { return actionName; }
            [Assert]
            set { actionName = value; }
        }

        #endregion

        #region Methods

        public static ControllerActionAttribute GetAttribute(MemberInfo member)
        {
            object[] attributes = member.GetCustomAttributes(typeof(ControllerActionAttribute), false);
            // Returns the attribute only when exactly one is found and null otherwise.
            // AllowMultiple is false, so this covers the case with no attribute.
            return (ControllerActionAttribute)(attributes.Length == 1 ? attributes[0] : null);
        }

        #endregion
    }
}
