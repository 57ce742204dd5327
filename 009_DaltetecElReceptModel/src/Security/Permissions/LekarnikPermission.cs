/*
 * Passes when the bound user, by default Uzivatel.CurrentUser at construction, is non-null and has
 * Role UzivatelskaRole.Lekarnik. Demand otherwise throws the EXC_ACCESS_DENIED security exception,
 * and Copy keeps the same user.
 */
using Selvadex.Core.Aspects;
using Selvadex.Core.Security;
using Daltetec.ElRecept.Resources.Account;
using System.Security;
using System.Security.Permissions;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	public class LekarnikPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public LekarnikPermission()
			: this(Uzivatel.CurrentUser)
		{
		}

		/// <summary>
		/// Leaves uzivatel null, so IsGranted returns false.
		/// </summary>
		public LekarnikPermission(PermissionState state) : base(state) { }

		protected LekarnikPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		public override System.Security.IPermission Copy()
		{
			return new LekarnikPermission(uzivatel);
		}

		public override void Demand()
		{
			if (!IsGranted()) {
				throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
			}
		}

		public override bool IsGranted()
		{
			return uzivatel != null && uzivatel.Role == UzivatelskaRole.Lekarnik;
		}
	}
}
