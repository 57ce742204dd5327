using Selvadex.Core.UI.Metadata.Attributes;
using Daltetec.ElRecept.Model.Formatters;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Security;
using StavReceptuEnum = Daltetec.ElRecept.Model.Recepty.StavReceptuEnum;

namespace Daltetec.ElRecept.Model.Admin
{
    /// <summary>
    /// Entita Aplikační log.
    /// </summary>
    [ResourceEntityUIMetadata(Cultures = "en")]
    public class AplikacniLog
    {
        /// <summary>
        /// Gets or sets datum a čas příchozí zprávy.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(DateTimeMillisecondsFormatter))]
        public System.DateTime InDT { get; set; }

        /// <summary>
        /// Gets or sets jednoznačný identifikátor příchozí zprávy z volajícího systému.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string InGuid { get; set; }

        /// <summary>
        /// Gets or sets název instituce propojené do eRecept - lékařem, lékárnou, zdravotní pojišťovnou.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string ClientUnit { get; set; }

        /// <summary>
        /// Gets or sets jednoznačný identifikátor uživatele, pokud ho všechny volající systémy mají.
        /// Typicky podle NSZI, není ale zaručeno, že jej všechny systémy mají.
        /// To není zaručeno - je to podle toho, co posílá eKlient.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string ClientUser { get; set; }

        /// <summary>
        /// Gets or sets uživatelská role (typ) uživatele.
        /// </summary>
        [ResourceMemberUIMetadata]
        public UzivatelskaRole? ClientRole { get; set; }

        /// <summary>
        /// Gets or sets identifikace příchozí zprávy (název metody / zprávy).
        /// </summary>
        [ResourceMemberUIMetadata]
        public string SoapAction { get; set; }

        /// <summary>
        /// Gets or sets identifikátor dokumentu příchozí zprávy - typicky ID receptu u metod pro recepty nebo u výpadku ID požadavku výpadek.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets chybové hlášení Fault String.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string FaultString { get; set; }

        /// <summary>
        /// Gets or sets zkrácené chybové hlášení Fault String.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string FaultStringShort { get; set; }

        /// <summary>
        /// Gets or sets typ přístupu - 0 = zalození, 1 = načtení, 2 = změna, 3 = zrušení, 4 = info, 5 = stav, 6 = seznam
        /// </summary>
        [ResourceMemberUIMetadata]
        public AccessTypeEnum? AccessType { get; set; }

        /// <summary>
        /// Gets or sets CN klientského certifikátu HTTP spojení pro zprávy metody POST pro aplikace EL, ELP nebo ELZP.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string ClientCertSubjectDN { get; set; }

        /// <summary>
        /// Gets or sets IP adresu původního uživatele provádějícího spojení, pokud existuje proxy (a register HTTP_X_FORWARDED_FOR je na proxy nastaven).
        /// </summary>
        [ResourceMemberUIMetadata]
        public string ForwardedFor { get; set; }

        /// <summary>
        /// Gets or sets interní verze metody.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string IntVersion { get; set; }

        /// <summary>
        /// Gets or sets datum a čas odchozí zprávy.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(DateTimeMillisecondsFormatter))]
        public System.DateTime OutDT { get; set; }

        /// <summary>
        /// Gets or sets jednoznačný identifikátor odchozí zprávy.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string OutGuid { get; set; }

        /// <summary>
        /// Gets or sets datum a čas konce autorizace klientského systému pro poslední aktivitu s systémem eRecept.
        /// </summary>
        [ResourceMemberUIMetadata(Formatter = typeof(DateTimeMillisecondsFormatter))]
        public System.DateTime? PreDT { get; set; }

        /// <summary>
        /// Gets délka zpracování požadavku v milisekundách.
        /// </summary>
        [ResourceMemberUIMetadata]
        public int DelkaZpracovani { get { return (int)(OutDT - InDT).TotalMilliseconds; } }

        /// <summary>
        /// Gets or sets CN certifikátu podepisující osoby XML požadavku (vyplní se pro metody propojející eKlienta).
        /// </summary>
        [ResourceMemberUIMetadata]
        public string SignSubjectCN { get; set; }

        /// <summary>
        /// Gets or sets název klienta přijatého v HTTP hlavičce HTTP_USER_AGENT (pokud je posílán).
        /// </summary>
        [ResourceMemberUIMetadata]
        public string SwClient { get; set; }

        /// <summary>
        /// Gets or sets cesta, jak se ke klientskému systému dostala zpráva
        /// HTTP = likda http z Lékaře (propojený eKlient), SRV = metoda mezi službami, CP = CzechPOINT (Lékař), ERP = eRecept propojený (Lékař, Lékárník, Výdej), ZDK = Zdravotnický deník, SMS = metoda pro SMS přístup.
        /// </summary>
        [ResourceMemberUIMetadata]
        public string Via { get; set; }

        /// <summary>
        /// Gets or sets stav receptu.
        /// </summary>
        [ResourceMemberUIMetadata]
        public StavReceptuEnum? DocumentStatus { get; set; }
    }
}
