using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.Logging.ObjectLogFormatters {
	/// <summary>
	/// Factory, which provides a <see cref="IObjectLogFormatter"/> instance as a handler
	/// for a specific .NET type to convert it into a suitable form for a structured log
	/// message.
	/// </summary>
	public static class ObjectLogFormatterFactory {
		private static readonly IDictionary<Type, IObjectLogFormatter> formatters =
			new Dictionary<Type, IObjectLogFormatter>();

		/// <summary>
		/// Match order for FindLogFormatter: the first type the value is an instance of wins.
		/// </summary>
		private static readonly IList<Type> types = new List<Type>();

		static ObjectLogFormatterFactory() {
			types.Add(typeof(X509Certificate2));
			types.Add(typeof(DataTable));
			// ICollection comes before IEnumerable so that small collections list their elements
			// instead of a count.
			types.Add(typeof(ICollection));
			// string comes before IEnumerable because string is enumerable and would otherwise log
			// as an item count. object comes last and catches every other value.
			types.Add(typeof(string));
			types.Add(typeof(IEnumerable));
			types.Add(typeof(object));

			formatters.Add(typeof(X509Certificate2), new X509CertificateLogFormatter());
			formatters.Add(typeof(DataTable), new DataTableLogFormatter());
			formatters.Add(typeof(ICollection), new ArrayLogFormatter());
			formatters.Add(typeof(string), new DefaultObjectLogFormatter());
			formatters.Add(typeof(IEnumerable), new EnumerableLogFormatter());
			formatters.Add(typeof(object), new DefaultObjectLogFormatter());
			// Nullable and ParamLogAttribute are only lookup keys. They are never in types, so no
			// value is matched against them.
			formatters.Add(typeof(Nullable), new NullObjectLogFormatter());

			formatters.Add(typeof(ParamLogAttribute), new CustomAttributeLogFormatter());
		}

		/// <summary>
		/// Registers a custom <see cref="IObjectLogFormatter"/> instance as handler for a specific .NET type.
		/// </summary>
		/// <param name="index">Insertion index for the custom <see cref="IObjectLogFormatter"/>.</param>
		/// <param name="type">A .NET type that the custom formatter accepts.</param>
		/// <param name="logFormatter">A custom log formatter instance.</param>
		public static void RegisterLogFormatter(int index, Type type, IObjectLogFormatter logFormatter) {
			// index is a position in match order; 0 takes precedence over every built-in type. A
			// type already registered makes Add throw ArgumentException.
			lock(types) {
				types.Insert(index, type);
				formatters.Add(type, logFormatter);
			}
		}

		/// <summary>
		/// Registers a custom <see cref="IObjectLogFormatter"/> instance as handler for a specific .NET type,
		/// ahead of the built-in types.
		/// </summary>
		public static void RegisterLogFormatter(Type type, IObjectLogFormatter logFormatter) {
			RegisterLogFormatter(0, type, logFormatter);
		}

		/// <summary>
		/// Determines a custom <see cref="IObjectLogFormatter"/> for a given
		/// method parameter information package (argument value and attributes).
		/// </summary>
		/// <param name="p">The method parameter information packet.</param>
		/// <returns>A custom log formatter instance for converting the parameter into a log string term.</returns>
		public static IObjectLogFormatter GetLogFormatter(LoggingAspect.ParameterData p) {
			object o = p.Value;
			// Precedence is: null, then the first parameter attribute, then a
			// LoggingPropertyAttribute property, then match order. Checking null first keeps
			// attribute formatters from ever seeing null.
			if(o == null) {
				return formatters[typeof(Nullable)];
			}
			else {
				if(p.Attributes != null && p.Attributes.Length > 0) {
					// A new instance is returned for each call, carrying that call's Attribute.
					CustomAttributeLogFormatter formatter = new CustomAttributeLogFormatter();
					formatter.Attribute = (ParamLogAttribute)p.Attributes[0];
					return formatter;
				}
				PropertyInfo printMember = LoggingPropertyAttribute.FindProperty(o.GetType());
				if(printMember != null) {
					return new AttributedMemberLogFormatter(printMember);
				}
			}
			return FindLogFormatter(o);
		}

		/// <summary>
		/// Determines a custom <see cref="IObjectLogFormatter"/> for a given value type.
		/// </summary>
		/// <param name="value">The parameter value.</param>
		/// <returns>The <see cref="IObjectLogFormatter"/> for the given parameter type.</returns>
		public static IObjectLogFormatter GetLogFormatter(object value) {
			// Same order as the overload above, without the attribute step.
			if(value == null) {
				return formatters[typeof(Nullable)];
			}

			PropertyInfo printMember = LoggingPropertyAttribute.FindProperty(value.GetType());
			if(printMember != null) {
				return new AttributedMemberLogFormatter(printMember);
			}

			return FindLogFormatter(value);
		}

		private static IObjectLogFormatter FindLogFormatter(object value) {
			lock(types) {
				foreach(Type type in types) {
					if(type.IsInstanceOfType(value)) {
						return formatters[type];
					}
				}
			}

			throw new NotSupportedException(
				string.Format("No IObjectLogFormatter found for object of type {0}.",
						value.GetType().FullName));
		}
	}
}
