/*
 * Checks whether a user, by default the current one, has the Administrator role; Demand throws an
 * access-denied security exception when IsGranted returns false.
 */
using Daltetec.ElRecept.Resources.Account;
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using Selvadex.Core.Security;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
  public class AdministratorPermission : Permission
  {
    private readonly Uzivatel uzivatel;

    public AdministratorPermission() : this(Uzivatel.CurrentUser) { }

    public AdministratorPermission(PermissionState state) : base(state) { }

    protected AdministratorPermission(Uzivatel uzivatel)
    {
      this.uzivatel = uzivatel;
    }

    public override System.Security.IPermission Copy()
    {
      return new AdministratorPermission(uzivatel);
    }

    public override void Demand()
    {
      if (!IsGranted())
        throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
    }

    public override Boolean IsGranted()
    {
      var uzivatelMinisterstvo = uzivatel as UzivatelMinisterstvo;

      // && binds tighter than ||, so any non-null user with the Administrator role passes,
      // ministry subtype or not; a null user, as the PermissionState constructor leaves it, fails.
      return uzivatelMinisterstvo != null &&
             uzivatelMinisterstvo.Role == UzivatelskaRole.Administrator ||
             uzivatel != null && uzivatel.Role == UzivatelskaRole.Administrator;
    }
  }
}
