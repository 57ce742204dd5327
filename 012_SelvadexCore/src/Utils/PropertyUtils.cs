/*
 * Reflection helpers that follow a dot-separated member path such as "Customer.Address.City". The
 * Find methods walk declared types and return the last member, or null when a segment is missing.
 * GetPropertyValue and SetPropertyValue walk live objects instead, using each value's runtime type
 * to find the next property.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.Utils
{
    public static class PropertyUtils
    {
        public static PropertyInfo FindPropertyByPath(this Type targetType, string path, BindingFlags bindingFlags)
        {
            string[] pathPairs = path.Split('.');
            PropertyInfo pi = null;

            foreach (string pathElement in pathPairs)
            {
                // Each segment is looked up on the declared type of the previous member, so a
                // property found only on a subclass of that type is not found.
                pi = targetType.GetProperty(pathElement, bindingFlags);

                if (pi == null)
                {
                    return null;
                }
                else
                {
                    targetType = pi.PropertyType;
                }
            }

            return pi;
        }

        public static FieldInfo FindFieldByPath(this Type targetType, string path, BindingFlags bindingFlags)
        {
            string[] pathPairs = path.Split('.');
            FieldInfo fi = null;

            foreach (string pathElement in pathPairs)
            {
                fi = targetType.GetField(pathElement, bindingFlags);

                if (fi == null)
                {
                    return null;
                }
                else
                {
                    targetType = fi.FieldType;
                }
            }

            return fi;
        }

        public static object GetPropertyValue(object obj, string propertyPath, BindingFlags bindingFlags)
        {
            string[] pathPairs = propertyPath.Split('.');
            object o = obj;

            foreach (string pathElement in pathPairs)
            {
                // obj must not be null; here each intermediate value's runtime type is used, so
                // subclass properties are found.
                Type t = o.GetType();
                PropertyInfo pi = t.GetProperty(pathElement, bindingFlags);

                if (pi == null)
                {
                    throw new ArgumentException("Property not found for given path in target object: " + propertyPath);
                }
                else
                {
                    o = pi.GetValue(o, null);

                    // A null anywhere along the path, or a null final value, gives null without
                    // checking the remaining segments.
                    if (o == null)
                    {
                        return null;
                    }
                }
            }

            return o;
        }

        public static void SetPropertyValue(object obj, string propertyPath, object value, BindingFlags bindingFlags, bool forceGraphCreation = false)
        {
            string[] pathPairs = propertyPath.Split('.');
            object o = obj;
            PropertyInfo pi = null;

            for (int i = 0; i < pathPairs.Length; i++)
            {
                pi = o.GetType().GetProperty(pathPairs[i], bindingFlags);

                if (pi == null)
                {
                    throw new ArgumentException("Property not found for given path in target object.");
                }
                else
                {
                    if (i < pathPairs.Length - 1)
                    {
                        object jo = pi.GetValue(o, null);

                        if (jo == null)
                        {
                            // Without forceGraphCreation, a null intermediate ends the call with
                            // nothing assigned. With it, a new instance of the property's declared
                            // type is created, which needs a public parameterless constructor, and
                            // is stored before the walk goes on.
                            if (!forceGraphCreation)
                                return;

                            jo = Activator.CreateInstance(pi.PropertyType);
                            pi.SetValue(o, jo, null);
                        }

                        o = jo;
                    }
                }
            }

            // pi now holds the last segment's property, found on the last intermediate object, so
            // value is assigned there.
            if (pi != null)
                pi.SetValue(o, value, null);
        }
    }
}
