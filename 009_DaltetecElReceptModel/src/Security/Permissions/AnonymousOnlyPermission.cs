/*
 * Passes only when no user is present. IsGranted is true exactly when the bound user, by default
 * Uzivatel.CurrentUser at construction, is null. Demand otherwise throws the EXC_ACCESS_DENIED
 * security exception.
 */
using Selvadex.Core.Aspects;
using Selvadex.Core.Security;
using Daltetec.ElRecept.Resources.Account;
using System.Security;
using System.Security.Permissions;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	public class AnonymousOnlyPermission : Permission
	{
		private readonly Uzivatel uzivatel;

		public AnonymousOnlyPermission()
			: this(Uzivatel.CurrentUser)
		{
		}

		protected AnonymousOnlyPermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		/// <summary>
		/// Leaves uzivatel null, so IsGranted returns true for such an instance.
		/// </summary>
		public AnonymousOnlyPermission(PermissionState state) : base(state) { }

		public override System.Security.IPermission Copy()
		{
			return new AnonymousOnlyPermission(uzivatel);
		}

		public override void Demand()
		{
			if (!IsGranted()) {
				throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
			}
		}

		public override bool IsGranted()
		{
			return uzivatel == null;
		}
	}
}
