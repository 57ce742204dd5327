/*
 * Collects validation errors and warnings about entities, keeps separate counts of each, and turns
 * them into an exception on request. Every Add method builds an item and passes it to AddError,
 * which asks CanAdd whether the exclusive modes of items already stored for the same entity and
 * member allow it, and only then calls AddingError to store it and bump the matching counter.
 * RemoveError undoes the counter. Localize re-formats the localizable items in place, and Check
 * throws ValidationException when errors, or warnings not ignored, remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Model;

namespace Selvadex.Core.Validation
{

    [Serializable]
    public class ValidationResult : IEnumerable<ValidationError>, IEnumerator<ValidationError>
    {
        #region IValidationResult implementation

        public ValidationError this[int index]
        {
            get
            {
                return errors[index];
            }
        }

        /// <summary>
        /// Counts errors and warnings together; ErrorsCount and WarningsCount split it by
        /// IsWarning.
        /// </summary>
        public int Count
        {
            get
            {
                return errors.Count;
            }
        }

        private int errorsCount;

        public int ErrorsCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return errorsCount;
            }
        }

        private int warningsCount;

        public int WarningsCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return warningsCount;
            }
        }

        public bool Contains(ValidationError error)
        {
            return errors.Contains(error);
        }

        /// <summary>
        /// Matches entity by reference and member by string value, so a different but equal entity
        /// object is not found.
        /// </summary>
        public bool Contains(object entity, string memberName, bool isWarning)
        {
            return errors.FirstOrDefault(
                e =>
                e.Entity == entity && e.MemberName == memberName && e.IsWarning == isWarning) != null;
        }

        /// <summary>
        /// Uses object.Equals for the key, so boxed values such as two equal ints match, unlike the
        /// reference test on entities.
        /// </summary>
        public bool Contains(object entityKey, string memberName)
        {
            return errors.FirstOrDefault(e => object.Equals(e.EntityKey, entityKey) && e.MemberName == memberName) != null;
        }

        public ValidationError[] GetItemsForMember(object entity, string memberName)
        {
            return errors.Where(e => e.Entity == entity && e.MemberName == memberName).ToArray();
        }

        public ValidationError[] GetItemsForMemberName(string memberName)
        {
            return errors.Where(e => e.MemberName == memberName).ToArray();
        }

        [Assert]
        public void AddError(ValidationError error)
        {
            // A rejected item is dropped silently: nothing is stored and no counter changes.
            if (CanAdd(error))
                AddingError(error);
        }

        [Assert]
        public void RemoveError(ValidationError error)
        {
            // Counters change only when the item was actually in the list, so removing an unknown
            // or already removed item does nothing.
            if (!errors.Remove(error))
                return;
            if (error.IsWarning)
                warningsCount--;
            else
                errorsCount--;
        }

        public void AddError(int code, string message, object entity, object key, string memberName, Severity severity = Severity.Error)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, severity));
        }

        public void AddExclusiveError(int code, string message, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, Severity severity = Severity.Error)
        {
            // The initializer sets Exclusive before AddError runs, which matters because CanAdd
            // reads it to decide whether the item is kept.
            AddError(new ValidationError(code, message, entity, key, memberName, severity) { Exclusive = exclusiveMode });
        }

        public void AddLocalizableError(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName));
        }

        public void AddLocalizableError(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, Severity severity, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, severity));
        }

        public void AddExclusiveLocalizableError(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName) { Exclusive = exclusiveMode });
        }

        public void AddExclusiveLocalizableError(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, Severity severity, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, severity) { Exclusive = exclusiveMode });
        }

        public void AddWarning(int code, string message, object entity, object key, string memberName)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, Severity.Warning));
        }

        public void AddExclusiveWarning(int code, string message, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, Severity.Warning) { Exclusive = exclusiveMode });
        }

        public void AddLocalizableWarning(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, Severity.Warning));
        }

        public void AddExclusiveLocalizableWarning(int code, string messageResKey, System.Resources.ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, Severity.Warning){ Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Only LocalizableValidationError items get a new message; plain items keep theirs.
        /// Returns this for chaining.
        /// </summary>
        public virtual ValidationResult Localize(System.Resources.ResourceManager resourceManager, ICaptionProvider captionProvider)
        {
            foreach (var err in errors)
            {
                var locErr = err as LocalizableValidationError;
                if (locErr != null)
                    locErr.Localize(resourceManager, captionProvider);
            }

            return this;
        }

        public void Check(bool ignoreWarnings = false)
        {
            // && binds tighter than ||, so it throws on any error, and on warnings only when they
            // are not ignored; with 0 errors, 2 warnings and ignoreWarnings true it returns.
            if (ErrorsCount > 0 || !ignoreWarnings && WarningsCount > 0)
                throw new ValidationException(this);
        }


        #endregion

        #region IEnumerable implementation

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        /// <summary>
        /// foreach uses the list's own enumerator, not the IEnumerator members of this class, so
        /// their position is unaffected.
        /// </summary>
        public IEnumerator<ValidationError> GetEnumerator()
        {
            return errors.GetEnumerator();
        }
        #region IEnumerator implementation

        /// <summary>
        /// Only rewinds the position; there is nothing to release.
        /// </summary>
        public void Dispose()
        {
            Reset();
        }

        /// <summary>
        /// Starts from -1, so the first call moves to index 0; Current before any call would read
        /// index -1 and fail.
        /// </summary>
        public bool MoveNext()
        {
            return ++currentIndex < Count;
        }

        public void Reset()
        {
            currentIndex = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public ValidationError Current
        {
            get
            {
                return errors[currentIndex];
            }
        }
        #endregion

        /// <summary>
        /// An item is compared only with those stored on the same entity and member; with none
        /// stored the answer is true, and the loop stops at the first conflict.
        /// </summary>
        protected bool CanAdd(ValidationError error)
        {
            var items = GetItemsForMember(error.Entity, error.MemberName);

            bool canAdd = true;
            for (int i = 0; i < items.Length && canAdd; i++)
            {
                var item = items[i];
                // Exclusive on either side blocks any pairing.
                if (item.Exclusive == ValidationErrorExclusiveMode.Exclusive || error.Exclusive == ValidationErrorExclusiveMode.Exclusive) // If something exclusive, can't continue
                    canAdd = false;
                // ExclusiveError blocks errors only: a stored ExclusiveError item rejects a new
                // error but lets a new warning in, and a new ExclusiveError item is rejected when
                // a non-warning is already stored. Example: with an ExclusiveError error on
                // order/Total, AddWarning for order/Total is kept, AddError is dropped.
                if (item.Exclusive == ValidationErrorExclusiveMode.ExclusiveError && !error.IsWarning || // Если обнаружено исключающее правило, и оно явлвется ошибкой
                     (error.Exclusive == ValidationErrorExclusiveMode.ExclusiveError && !item.IsWarning))
                    canAdd = false;
                // The same rule for warnings: ExclusiveWarning rejects pairings where the other
                // item is a warning.
                if (item.Exclusive == ValidationErrorExclusiveMode.ExclusiveWarning && error.IsWarning || // Если обнаружено исключающее правило, и оно явлвется предупреждением
                    (error.Exclusive == ValidationErrorExclusiveMode.ExclusiveWarning && item.IsWarning))
                    canAdd = false;
            }

            return canAdd;
        }

        /// <summary>
        /// Critical items count as errors, since only Warning sets IsWarning.
        /// </summary>
        protected void AddingError(ValidationError error)
        {
            errors.Add(error);
            if (error.IsWarning)
                warningsCount++;
            else
                errorsCount++;
        }

        /// <summary>
        /// Subclasses that touch this list directly must keep ErrorsCount and WarningsCount in
        /// step, as AddingError and RemoveError do.
        /// </summary>
        protected readonly IList<ValidationError> errors = new List<ValidationError>();

        private int currentIndex = -1;

    }
}
