using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.UI.Mvvm
{
    /// <summary>
    /// Provides a base implementation of initializer for the platform specific MVVM framework.
    /// </summary>
    public abstract class MvvmInitializer
    {
        #region Fields
        /// <summary>
        /// The current instance instance.
        /// </summary>
        protected static MvvmInitializer instance;

        /// <summary>
        /// The registered controllers types, indexed by full type names.
        /// </summary>
        protected IDictionary<string, Type> controllersTypes = new Dictionary<string, Type>();

        /// <summary>
        /// The registered view models types, indexed by full type names.
        /// </summary>
        protected IDictionary<string, Type> viewModelsTypes = new Dictionary<string, Type>();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MvvmInitializer"/> class.
        /// </summary>
        protected MvvmInitializer(params Assembly[] controllersAssemblies)
        {
            foreach (Assembly assembly in controllersAssemblies)
                LoadTypes(assembly);
        }
        #endregion

        #region Instance properties
        /// <summary>
        /// Gets the current instance instance.
        /// </summary>
        public static MvvmInitializer Instance
        {
            get
            {
                if (instance == null) throw new NullReferenceException("MVC framework not initialized.");
                return instance;
            }
        }

        /// <summary>
        /// Gets the number of registered controllers types count.
        /// </summary>
        public int ControllersCount
        {
            get { return controllersTypes.Count; }
        }

        /// <summary>
        /// Gets the registered controllers types.
        /// </summary>
        public ICollection<Type> ControllersTypes
        {
            get { return controllersTypes.Values; }
        }
        #endregion

        /// <summary>
        /// Gets the controller type with the given full name.
        /// </summary>
        public Type GetControllerType(string fullName)
        {
            Type typeToGet;
            controllersTypes.TryGetValue(fullName, out typeToGet);
            return typeToGet;
        }

        /// <summary>
        /// Gets the registered view models types.
        /// </summary>
        public ICollection<Type> ViewModelsTypes
        {
            get { return viewModelsTypes.Values; }
        }

        /// <summary>
        /// Gets the registered view models types count.
        /// </summary>
        public int ViewModelsCount
        {
            get { return viewModelsTypes.Count; }
        }

        #region Methods
        /// <summary>
        /// Loads the controllers and views from the specified assembly.
        /// </summary>
        protected void LoadTypes(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (typeof(IInputController).IsAssignableFrom(type) && type.IsClass)
                    controllersTypes.Add(type.FullName, type);

                if (typeof(IViewModel).IsAssignableFrom(type) && type.IsClass)
                    viewModelsTypes.Add(type.FullName, type);
            }
        }
        #endregion
    }
}
