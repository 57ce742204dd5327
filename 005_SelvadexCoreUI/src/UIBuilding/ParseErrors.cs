/*
 * Collects conversion exceptions by member name for one entity. EntityUIBuilder fills it during
 * LoadEntityValue and consults it when pushing values to the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.UIBuilding
{
	public class ParseErrors : IEnumerable<KeyValuePair<string, Exception>>
	{
		private readonly object entity;
		private readonly Dictionary<string, Exception> errors = new Dictionary<string, Exception>();

		/// <summary>
		/// Entity stays null with this constructor.
		/// </summary>
		public ParseErrors()
		{
		}

		[Assert]
		public ParseErrors(object entity)
		{
			errors = new Dictionary<string, Exception>();

			this.entity = entity;
		}

		public object Entity
		{
			[DebuggerStepThrough]
			get {
				return entity;
			}
		}

		public int Count
		{
			get { return errors.Count; }
		}

		public Exception this[string memberName] {
			get {
				Exception result;

				// A member without an error yields null instead of throwing.
				errors.TryGetValue(memberName, out result);

				return result;
			}
		}

		public void Add(string memberName, Exception e)
		{
			// Dictionary.Add throws ArgumentException if the same member name is added twice.
			errors.Add(memberName, e);
		}

		public bool ContainsKey(string memberName)
		{
			return errors.ContainsKey(memberName);
		}

		public IEnumerator<KeyValuePair<string, Exception>> GetEnumerator()
		{
			return errors.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
