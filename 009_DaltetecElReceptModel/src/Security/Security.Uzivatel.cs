/*
 * Abstract base for every signed-in user type. Each subclass fixes its Role. Static handlers
 * supply the current user and the current HTTP headers, and a role is mapped to an icon CSS class.
 */
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using System;
using System.Collections.Specialized;

namespace Daltetec.ElRecept.Model.Security
{
    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en")]
    public abstract class Uzivatel 
    {
        [ResourceMemberUIMetadata]
        public string LoginName { get; set; }
        [ResourceMemberUIMetadata]
        public string Jmeno { get; set; }
        [ResourceMemberUIMetadata]
        public string Prijmeni { get; set; }
        /// <summary>
        /// Joins the two parts with one space even when one of them is null, so a null Jmeno with
        /// Prijmeni "B" gives " B".
        /// </summary>
        public virtual string CeleJmeno => $"{Jmeno} {Prijmeni}";

        [ResourceMemberUIMetadata]
        public string IDUzivatele { get; set; }
        [ResourceMemberUIMetadata]
        public string CertificateSubjectDn { get; set; }
        [ResourceMemberUIMetadata]
        public string UserOU { get; set; }
        [ResourceMemberUIMetadata]
        public DateTime? PasswordValidTo { get; set; }

        [ResourceMemberUIMetadata]
        public abstract UzivatelskaRole Role { get; }

        public static GetCurrentUserHandler CurrentUserHandler { get; set; }
        /// <summary>
        /// The handler is invoked on every read, so the result follows whatever the handler returns
        /// at that moment. With no handler set, the result is null.
        /// </summary>
        public static Uzivatel CurrentUser => CurrentUserHandler?.Invoke();

        /// <summary>
        /// ThreadStatic gives each thread its own handler, starting null. The user handler above,
        /// by contrast, is shared by all threads.
        /// </summary>
        [ThreadStatic]
        private static GetCurrentHttpHeaders currentHttpHeadersHandler;

        public static GetCurrentHttpHeaders CurrentHttpHeadersHandler
        {
            get => currentHttpHeadersHandler;
            set => currentHttpHeadersHandler = value;
        }

        public static NameValueCollection CurrentHttpHeaders => CurrentHttpHeadersHandler?.Invoke();

        public static T GetCurrentUser<T>()
            where T : Uzivatel
        {
            // Because it uses as, this returns null both when there is no current user and when
            // the user is of another type.
            return CurrentUser as T;
        }

        public string GetRoleWebIconCssClass()
        {
            return GetRoleWebIconCssClass(Role);
        }

        public static string GetRoleWebIconCssClass(UzivatelskaRole role)
        {
            // Roles without a case, such as Administrator and Lekarnik, get null.
            switch (role)
            {
                case UzivatelskaRole.Lekar:
                    return "fa fa-stethoscope";
                case UzivatelskaRole.Pacient:
                    return "glyphicon glyphicon-user";
                case UzivatelskaRole.ZdravotniPojistovna:
                    return "fa fa-money";
                case UzivatelskaRole.Policie:
                    return "fa fa-binoculars";
                case UzivatelskaRole.Ministerstvo:
                    return "fa fa-university";
                default:
                    return null;
            }
        }
    }
}
