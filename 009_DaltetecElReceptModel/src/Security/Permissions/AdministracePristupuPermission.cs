/*
 * Checks a user bound at construction, by default Uzivatel.CurrentUser. It passes for any
 * UzivatelAdministrator, or for a UzivatelMinisterstvo whose Roles contain
 * MinisterskaRole.NastaveniPristupu. Demand throws the security exception built from
 * Account.EXC_ACCESS_DENIED when IsGranted is false, and Copy keeps the same user.
 */
using Daltetec.ElRecept.Resources.Account;
using Selvadex.Core.Security;
using Selvadex.Core.Utils;
using System.Linq;
using System.Security;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	using System.Security.Permissions;

	public class AdministracePristupuPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public AdministracePristupuPermission() : this(Uzivatel.CurrentUser) { }

		/// <summary>
		/// Leaves uzivatel null, so IsGranted returns false for such an instance.
		/// </summary>
		public AdministracePristupuPermission(PermissionState state) : base(state) { }

		public AdministracePristupuPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		public override System.Security.IPermission Copy()
		{
			return new AdministracePristupuPermission(uzivatel);
		}

		public override void Demand()
		{
			if (!IsGranted()) {
				throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
			}
		}

		public override bool IsGranted()
		{
			if (uzivatel is UzivatelAdministrator) {
				return true;
			}
			var ministr = uzivatel as UzivatelMinisterstvo;

			return ministr != null && ministr.Roles.NullToEmpty().Contains(MinisterskaRole.NastaveniPristupu);
		}
	}
}
