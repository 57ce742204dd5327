/*
 * Holds a patient's mobile-app access settings and builds the link that hands those credentials to
 * the mobile app. The link contains the login and the Base64 password, plus the device id when a
 * temporary pairing time is set. IsEmpty reports whether any of the three credential fields has
 * been filled.
 */
using Selvadex.Core.Model;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.UI.Mvvm.Attributes;
using System;
using System.Text;

namespace Daltetec.ElRecept.Model.Security
{
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class NastaveniPacienta : IEmptyable
    {
        [ResourceMemberUIMetadata]
        public string MobilLogin { get; set; }
        /// <summary>
        /// The UI metadata requires a password of 20 to 128 characters.
        /// </summary>
        [ResourceMemberUIMetadata(IsRequired = true, MinLength = 20, MaxLength = 128)]
        public string MobilHeslo { get; set; }
        [ResourceMemberUIMetadata(IsRequired = true, MaxLength = 36)]
        public string MobilImei { get; set; }
        [ResourceMemberUIMetadata]
        public DateTime? MobilTempImeiTime { get; set; }
        [AlwaysBindable]
        public bool PristupZMobilu { get; set; }
        public int MobilTempIemiTimeout { get; set; }
        [ResourceMemberUIMetadata]
        public string MobilniAplikaceUrl
        {
            get
            {
                // Without both a login and a password there is nothing to pass on, so the property
                // returns no link.
                if (string.IsNullOrEmpty(MobilLogin) || string.IsNullOrEmpty(MobilHeslo))
                {
                    return null;
                }

                if (MobilTempImeiTime != null)
                {
                    return "ereceptsukl://pairDevice?user=" + MobilLogin + "&pass=" +
                           EncodeHeslo(MobilHeslo) + "&id=" + MobilImei;
                }

                // nemá spárované zařízení, jen pošle login a heslo do aplikace
                return "ereceptsukl://credentials?user=" + MobilLogin + "&pass=" +
                       EncodeHeslo(MobilHeslo);
            }
        }

        public bool IsEmpty
        {
            get
            {
                // An empty IMEI string still counts as filled, because only null is tested for
                // MobilImei.
                return string.IsNullOrEmpty(MobilLogin) &&
                       string.IsNullOrEmpty(MobilHeslo) &&
                       MobilImei == null;
            }
        }

        protected string EncodeHeslo(string heslo)
        {
            // UTF-8 bytes are Base64-encoded, so "abc" becomes "YWJj". This is encoding, not
            // encryption.
            byte[] bytes = Encoding.UTF8.GetBytes(heslo);

            return Convert.ToBase64String(bytes);
        }
    }
}
