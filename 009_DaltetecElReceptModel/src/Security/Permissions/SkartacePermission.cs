using Selvadex.Core.Security;
using Daltetec.ElRecept.Resources.Account;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
	/// <summary>
	/// Speciální oprávnění, které se používá u akcí v modulu skartace.
	/// </summary>
	public class SkartacePermission : Selvadex.Core.Security.Permission
	{
		private readonly Uzivatel uzivatel;
		/// <summary>
		/// Konstruktor využívaný <see cref="System.Security.IPermission"/> rozhraním.
		/// </summary>
		public SkartacePermission()
			: this(Uzivatel.CurrentUser)
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="state">Status oprávnění</param>
		public SkartacePermission(System.Security.Permissions.PermissionState state)
			: base(state)
		{
		}

		/// <summary>
		/// Interní konstruktor.
		/// </summary>
		/// <param name="uzivatel">Uživatel, pro kterého se oprávnění ověřuje.</param>
		protected SkartacePermission(Uzivatel uzivatel)
		{
			this.uzivatel = uzivatel;
		}

		/// <summary>
		/// <see cref="Selvadex.Core.Security.Permission" />
		/// </summary>
		public override System.Security.IPermission Copy()
		{
			return new SkartacePermission(uzivatel);
		}

		/// <summary>
		/// <see cref="Selvadex.Core.Security.Permission" />
		/// </summary>
		public override void Demand()
		{
			if (!IsGranted()) throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
		}

		/// <summary>
		/// <see cref="Selvadex.Core.Security.Permission" />
		/// </summary>
		/// <returns>Vrací zjištěný stav oprávnění</returns>
		public override bool IsGranted()
		{
			return uzivatel is UzivatelAdministrator;
		}
	}
}
