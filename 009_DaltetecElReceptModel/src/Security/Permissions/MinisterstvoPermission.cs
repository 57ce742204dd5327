/*
 * Checks that a user, by default the current one, is a ministry user in the Ministerstvo role;
 * Demand throws an access-denied security exception otherwise.
 */
using Daltetec.ElRecept.Resources.Account;
using System;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using Selvadex.Core.Security;

namespace Daltetec.ElRecept.Model.Security.Permissions
{
  public class MinisterstvoPermission : Permission
  {
    private readonly Uzivatel uzivatel;

    public MinisterstvoPermission() : this(Uzivatel.CurrentUser) { }

    public MinisterstvoPermission(PermissionState state) : base(state) { }

    public MinisterstvoPermission(Uzivatel uzivatel)
    {
      this.uzivatel = uzivatel;
    }

    public override System.Security.IPermission Copy()
    {
      return new MinisterstvoPermission(uzivatel);
    }

    public override void Demand()
    {
      if (!IsGranted())
        throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
    }

    public override Boolean IsGranted()
    {
      var uzivatelMinisterstvo = uzivatel as UzivatelMinisterstvo;

      // A plain Uzivatel with the Ministerstvo role fails because the as-cast yields null, and so
      // does a null user from the PermissionState constructor.
      return uzivatelMinisterstvo != null && uzivatelMinisterstvo.Role == UzivatelskaRole.Ministerstvo;
    }
  }
}
