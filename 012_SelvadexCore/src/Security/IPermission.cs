using System;
using System.Security;
using System.Text;

namespace Selvadex.Core.Security
{
    /// <summary>
    /// Application permission
    /// </summary>
    public interface IPermission : System.Security.IPermission, ISecurityEncodable
    {
        /// <summary>
        /// Get wether the demend is granted
        /// </summary>
        /// <returns>True if permission is granted. False by default</returns>
        bool IsGranted();
    }

    public abstract class Permission : IPermission
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected Permission()
        {
        }

        protected Permission(System.Security.Permissions.PermissionState state)
        {
        }

        public abstract System.Security.IPermission Copy();

        /// <summary>
        /// Just implementation of the System.Security.IPermission.
        /// </summary>
        public virtual SecurityElement ToXml()
        {
            SecurityElement securityElement = new SecurityElement("IPermission");

            Type type = this.GetType();
            System.Text.StringBuilder stringBuilder = new StringBuilder(type.Assembly.ToString());
            stringBuilder.Replace('"', '\'');

            securityElement.AddAttribute("class", type.FullName + ", " + stringBuilder);
            securityElement.AddAttribute("version", "1");

            return securityElement;
        }

        /// <summary>
        /// Redefinition of virtual and non-implemented method from IPermission in order to avoid NotImplementedException.
        /// </summary>
        public virtual void FromXml(SecurityElement e)
        {
        }

        public abstract void Demand();

        #region IPermission Members

        /// <summary>
        /// Redefinition of virtual method in order to avoid NotImplementedException and act as unlimited resource.
        /// </summary>
        public virtual System.Security.IPermission Intersect(System.Security.IPermission target)
        {
            return null;
        }

        public virtual System.Security.IPermission Union(System.Security.IPermission target)
        {
            return this;
        }

        public virtual bool IsSubsetOf(System.Security.IPermission target)
        {
            return false;
        }

        #endregion

        protected virtual Exception CreateSecurityException(string message = null)
        {
            return new System.Security.SecurityException(
                message,
                System.Reflection.Assembly.GetCallingAssembly().GetName(),
                null, // permitted set of permissions
                null, // refused set of permissions
                null, // method info
                System.Security.Permissions.SecurityAction.Demand,
                null, // demanded permission is useful only for permissionSetPermission
                this, // failed permission
                System.Reflection.Assembly.GetCallingAssembly().Evidence
            );
        }

        public abstract bool IsGranted();
    }
}
