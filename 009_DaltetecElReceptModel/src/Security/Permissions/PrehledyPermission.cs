/*
 * Passes only for a bound UzivatelMinisterstvo, by default Uzivatel.CurrentUser at construction,
 * whose Roles contain MinisterskaRole.Statistiky. Demand otherwise throws the EXC_ACCESS_DENIED
 * security exception.
 */
using Selvadex.Core.Security;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Resources.Account;
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	public class PrehledyPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public PrehledyPermission() : this(Uzivatel.CurrentUser) { }

		public PrehledyPermission(PermissionState state)
			: base(state)
		{
		}

		public PrehledyPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		public override System.Security.IPermission Copy()
		{
			return new PrehledyPermission(uzivatel);
		}

		public override void Demand()
		{
			if (!IsGranted()) {
				throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
			}
		}

		public override bool IsGranted()
		{
			// Unlike the access and log permissions, there is no UzivatelAdministrator check
			// first, so only this cast and the role decide.
			var ministr = uzivatel as UzivatelMinisterstvo;
			return ministr != null && ministr.Roles.NullToEmpty().Contains(MinisterskaRole.Statistiky);
		}
	}
}
