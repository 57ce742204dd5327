/*
 * Permission granted when any one of its inner permissions is granted. IsGranted checks them in
 * array order and remembers the first that passes. OnEnter and Dispose forward to that one if it
 * is scoped, so IsGranted or Demand must run before OnEnter.
 */
using System.Security;

namespace Selvadex.Core.Security
{
    public class CombinedPermission : Permission, IScopedPermission
    {
        private readonly IPermission[] permissions;
        private IPermission grantedPermission;

        public CombinedPermission(params IPermission[] permissions)
        {
            this.permissions = permissions;
        }

        public override System.Security.IPermission Copy()
        {
            // The copy shares the same permissions array.
            return new CombinedPermission(this.permissions);
        }

        public override void Demand()
        {
            if (!this.IsGranted()) throw this.CreateSecurityException(null);

        }

        public override bool IsGranted()
        {
            // Resetting first stops a failed check from leaving an earlier match behind for
            // OnEnter.
            this.grantedPermission = null;
            foreach (var permission in this.permissions)
            {
                if (permission.IsGranted())
                {
                    this.grantedPermission = permission;
                    break;
                }
            }
            return this.grantedPermission != null;
        }

        public virtual void OnEnter()
        { 
            (this.grantedPermission as IScopedPermission)?.OnEnter();
        }

        public virtual void Dispose()
        {
            (this.grantedPermission as IScopedPermission)?.Dispose();

            this.grantedPermission = null;
        }
    }
}
