/*
 * Passes when the bound user, by default Uzivatel.CurrentUser at construction, is non-null and has
 * Role UzivatelskaRole.Pacient. Demand otherwise throws the EXC_ACCESS_DENIED security exception,
 * and Copy keeps the same user.
 */
using Selvadex.Core.Aspects;
using Selvadex.Core.Security;
using Daltetec.ElRecept.Resources.Account;
using System.Security;
using System.Security.Permissions;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	public class PacientPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public PacientPermission()
			: this(Uzivatel.CurrentUser)
		{
		}

		/// <summary>
		/// Leaves uzivatel null, so IsGranted returns false.
		/// </summary>
		public PacientPermission(PermissionState state) : base(state) { }

		protected PacientPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		public override System.Security.IPermission Copy()
		{
			return new PacientPermission(uzivatel);
		}

		public override void Demand()
		{
			if (!IsGranted()) {
				throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
			}
		}

		public override bool IsGranted()
		{
			return uzivatel != null && uzivatel.Role == UzivatelskaRole.Pacient;
		}
	}
}
