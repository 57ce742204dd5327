/*
 * Caches XmlSerializer instances per type and root element. The framework does not reuse
 * serializers built with an XmlRootAttribute, and each construction generates new serialization
 * code.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Selvadex.Core.Xml
{
    public static class XmlSerializerFactory
    {
        private static readonly Hashtable serializers = new Hashtable();

        public static XmlSerializer GetSerializer(Type type, XmlRootAttribute xmlRootAttribute)
        {
            // For namespace urn:a and element Order, the key is the type's assembly-qualified name
            // followed by "/urn:a:Order".
            var key = type.AssemblyQualifiedName + "/" + xmlRootAttribute.Namespace + ":" + xmlRootAttribute.ElementName;
            var serializer = (XmlSerializer)serializers[key];
            if (serializer == null)
            {
                serializer = new XmlSerializer(type, xmlRootAttribute);
                serializers[key] = serializer;
            }
            return serializer;
        }
    }
}
