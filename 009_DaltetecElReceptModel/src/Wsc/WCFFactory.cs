/*
 * Declares the factory that exposes each service interface through a get-only property, plus the
 * VytvoritReceptResult struct returned by ILekarWsc.VytvoritRecept. Three interfaces are named
 * ILekarnikWsc. The unqualified name resolves to this namespace, while the LekovyZaznam and
 * eHealth prefixes select the sub-namespace versions.
 */
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using Selvadex.Core.Logging;
using Selvadex.Core.Security;
using Daltetec.ElRecept.Model.EI;

namespace Daltetec.ElRecept.Model.Wsc
{
    public interface IWscFactory
    {
        IPacientWsc PacientWsc { get; }

        ILekarWsc LekarWsc { get; }

        ILekarnikWsc LekarnikWsc { get; }

        //Záložní lékárník používá službu pro lékárníka - na straně SŽR je oba uživatele mapuje na jeden
        ILekarnikWsc ZalozniLekarnikWsc { get; }

        IMinisterstvoWsc MinisterstvoWsc { get; }

        IPolicieWsc PolicieWsc { get; }

        ICiselnikWsc CiselnikWsc { get; }

        ISynchronizationWsc SynchronizationWsc { get; }

        IExterniIdentityWsc ExterniIdentityWsc { get; }

        LekovyZaznam.IAdministraceWsc LekovyZaznamAdministraceWsc { get; }

        LekovyZaznam.IPacientWsc LekovyZaznamPacientWsc { get; }

        LekovyZaznam.ILekarWsc LekovyZaznamLekarWsc { get; }

        LekovyZaznam.ILekarnikWsc LekovyZaznamLekarnikWsc { get; }

        eHealth.ILekarnikWsc eHealthLekarnikWsc { get; }
    }

    public struct VytvoritReceptResult
    {
        /// <summary>
        /// In a default-constructed value, both IDDokladu and WarningMessage are null.
        /// </summary>
        public string IDDokladu;

        public string WarningMessage;
    }
}
