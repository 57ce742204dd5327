/*
 * Decides whether a user may use a ministry-level capability tied to the
 * MinisterskaRole.ZurnalPacienta role. Administrators always pass, ministry users pass only when
 * their Roles array holds that role, and every other user type fails. Demand turns a negative
 * IsGranted result into a security exception built from a localized message.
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
    public class ZurnalPacientaPermission : Permission
    {
        /// <summary>
        /// The user being checked. It stays null when the PermissionState constructor is used, and
        /// IsGranted then returns false.
        /// </summary>
        private readonly Uzivatel uzivatel;

        public ZurnalPacientaPermission()
        {
            // The current user is captured once, here, so later changes to the current user do not
            // affect this instance.
            this.uzivatel = Uzivatel.CurrentUser;
        }

        public ZurnalPacientaPermission(PermissionState state)
            : base(state)
        {
        }

        public ZurnalPacientaPermission(Uzivatel uzivatel)
        {
            this.uzivatel = uzivatel;
        }

        public override System.Security.IPermission Copy()
        {
            return new ZurnalPacientaPermission(this.uzivatel);
        }

        public override void Demand()
        {
            if (!this.IsGranted())
            {
                throw CreateSecurityException(Account.EXC_ACCESS_DENIED);
            }
        }

        public override bool IsGranted()
        {
            if (uzivatel is UzivatelAdministrator)
            {
                return true;
            }

            // A null user, or any user type other than UzivatelMinisterstvo, fails the type
            // pattern and yields false.
            return uzivatel is UzivatelMinisterstvo ministerstvo && ArrayUtils.NullToEmpty(ministerstvo.Roles).Contains(MinisterskaRole.ZurnalPacienta);
        }
    }
}
