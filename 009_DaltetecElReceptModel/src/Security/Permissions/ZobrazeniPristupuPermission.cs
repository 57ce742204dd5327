/*
 * Checks a user bound at construction, by default Uzivatel.CurrentUser. It passes for any
 * UzivatelAdministrator, or for a UzivatelMinisterstvo whose Roles contain
 * MinisterskaRole.ZobrazeniPristupu. Demand throws the EXC_ACCESS_DENIED security exception when
 * IsGranted is false, and Copy keeps the same user.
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
	public class ZobrazeniPristupuPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public ZobrazeniPristupuPermission() : this(Uzivatel.CurrentUser) { }

		/// <summary>
		/// Leaves uzivatel null, so IsGranted returns false.
		/// </summary>
		public ZobrazeniPristupuPermission(PermissionState state)
			: base(state)
		{
		}

		public ZobrazeniPristupuPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		public override System.Security.IPermission Copy()
		{
			return new ZobrazeniPristupuPermission(uzivatel);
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
			
			return ministr != null && ministr.Roles.NullToEmpty().Contains(MinisterskaRole.ZobrazeniPristupu);
		}
	}
}
