using System;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm.Web.Attributes
{
    /// <summary>
    /// Attribute for the Stateful messages flow behavior
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class StatefulAttribute : Attribute
    {
        /// <summary>
        /// Creates the Stateful flow behavior for the message
        /// </summary>
        /// <param name="stateStorage">Specifies whether to retain the message state in view state or session.
        ///  Session should not be used when user can log out. Then a puzzling exception is thrown.</param>
        public StatefulAttribute(StateStorage stateStorage = StateStorage.ViewState)
        {
            this.StateStorage = stateStorage;
        }

        /// <summary>
        /// Indikuje zda se má persistovaný objekt držet ve view state či v session
        /// Session pozor na poblémy když se dá odhlásit (pak je vyhozena puzzling exception)
        /// </summary>
        public StateStorage StateStorage { get; set; }

        /// <summary>
        /// Definuje jméno property/field v Page modelu pro mapování query string
        /// </summary>
        public string Key { get; set; }

        public static StatefulAttribute GetAttribute(Type pageControllerType)
        {
            var attributes = pageControllerType.GetCustomAttributes(typeof(StatefulAttribute), true);
            return (attributes.Length == 0 ? null : (StatefulAttribute) attributes[0]);
        }

        public static StatefulAttribute GetAttribute(PropertyInfo property) {
            var attributes = property.GetCustomAttributes(typeof(StatefulAttribute), true);
            return (attributes.Length == 0 ? null : (StatefulAttribute) attributes[0]);
        }

        public static StatefulAttribute GetAttribute(FieldInfo field) {
            var attributes = field.GetCustomAttributes(typeof(StatefulAttribute), true);
            return (attributes.Length == 0 ? null : (StatefulAttribute)attributes[0]);
        }
    }
}
