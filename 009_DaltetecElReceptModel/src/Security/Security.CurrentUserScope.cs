/*
 * Opens a per-thread scope that carries a chosen user, building on the ThreadScope base.
 */
using Selvadex.Core;

namespace Daltetec.ElRecept.Model.Security
{
    public class CurrentUserScope : ThreadScope<CurrentUserScope>
    {
        public CurrentUserScope(Uzivatel uzivatel)
        {
            // The user is assigned before InitializeScope, so it is already in place when the
            // scope becomes active.
            Uzivatel = uzivatel;
            InitializeScope();
        }

        public Uzivatel Uzivatel { get; }
    }
}
