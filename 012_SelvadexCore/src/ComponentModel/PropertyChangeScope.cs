/*
 * This scope collects actions and, by default, runs them in registration order when it is
 * disposed, after the base scope disposal.
 */
using System;
using System.Collections.Generic;

namespace Selvadex.Core.ComponentModel
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "The object implements IDisposable intentionaly to support scoping")]
    public class PropertyChangeScope : ThreadScope<PropertyChangeScope>
    {
        private readonly IList<Action> actions = new List<Action>();

        public PropertyChangeScope()
        {
            // Setting ReplayOnDispose to false at any time before disposal discards all collected
            // actions.
            this.ReplayOnDispose = true;
            this.InitializeScope();
        }

        public bool ReplayOnDispose
        {
            get;
            set;
        }

        public void RegisterObject(Action action)
        {
            this.actions.Add(action);
        }

        public override void Dispose()
        {
            // The base disposal runs before any action. If an action throws, the actions after it
            // are not run.
            base.Dispose();
            if (this.ReplayOnDispose)
            {
                foreach (var action in this.actions)
                {
                    action.Invoke();
                }
            }
        }
    }
}
