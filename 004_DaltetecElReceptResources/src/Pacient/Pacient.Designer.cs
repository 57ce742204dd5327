namespace Daltetec.ElRecept.Resources.Pacient {
    /// <summary>
    ///   Třída prostředků se silnými typy, která se používá například k vyhledání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky vygenerována nástrojem StronglyTypedResourceBuilder
    // class pomocí třídy StronglyTypedResourceBuilder
    // s nástrojem ResGen nebo sadou Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a pak spusťte nástroj ResGen
    // s přepínačem /str nebo se znovu spusťte ze sady VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Pacient {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Pacient() {
        }
        
        /// <summary>
        ///   Vrátí instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Pacient.Pacient", typeof(Pacient).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledání prostředků pomocí této třídy prostředků se silnými typy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string EXC_DITE_NENI_OVERENO {
            get {
                return ResourceManager.GetString("EXC_DITE_NENI_OVERENO", resourceCulture);
            }
        }
        
        public static string HISTORIE_ADMIN_SELLANOR {
            get {
                return ResourceManager.GetString("HISTORIE_ADMIN_SELLANOR", resourceCulture);
            }
        }
        
        public static string HISTORIE_NEDAVNA_AKTIVITA {
            get {
                return ResourceManager.GetString("HISTORIE_NEDAVNA_AKTIVITA", resourceCulture);
            }
        }
        
        public static string ITE_DITE {
            get {
                return ResourceManager.GetString("ITE_DITE", resourceCulture);
            }
        }
        
        public static string LZ_PRIDAT_DLE_PREDPISU {
            get {
                return ResourceManager.GetString("LZ_PRIDAT_DLE_PREDPISU", resourceCulture);
            }
        }
        
        public static string LZ_PRIDAT_VYJIMKU {
            get {
                return ResourceManager.GetString("LZ_PRIDAT_VYJIMKU", resourceCulture);
            }
        }
        
        public static string LZ_UDELIT_SOUHLAS {
            get {
                return ResourceManager.GetString("LZ_UDELIT_SOUHLAS", resourceCulture);
            }
        }
        
        public static string LZ_ULOZIT_NASTAVENI {
            get {
                return ResourceManager.GetString("LZ_ULOZIT_NASTAVENI", resourceCulture);
            }
        }
        
        public static string MOBIL_GENEROVAT_NASTAVENI {
            get {
                return ResourceManager.GetString("MOBIL_GENEROVAT_NASTAVENI", resourceCulture);
            }
        }
        
        public static string MOBIL_ODSTRANIT {
            get {
                return ResourceManager.GetString("MOBIL_ODSTRANIT", resourceCulture);
            }
        }
        
        public static string MOBIL_ODSTRANIT_DOCASNY {
            get {
                return ResourceManager.GetString("MOBIL_ODSTRANIT_DOCASNY", resourceCulture);
            }
        }
        
        public static string MSG_ADM_CHCETE_ODEBRAT_VYJIMKU {
            get {
                return ResourceManager.GetString("MSG_ADM_CHCETE_ODEBRAT_VYJIMKU", resourceCulture);
            }
        }
        
        public static string MSG_ADMINISTRACE_PRISTUPU_ULOZENO {
            get {
                return ResourceManager.GetString("MSG_ADMINISTRACE_PRISTUPU_ULOZENO", resourceCulture);
            }
        }
        
        public static string MSG_ADMINISTRACE_PRISTUPU_VYJIMKA_LEKAR_PRIDANA {
            get {
                return ResourceManager.GetString("MSG_ADMINISTRACE_PRISTUPU_VYJIMKA_LEKAR_PRIDANA", resourceCulture);
            }
        }
        
        public static string MSG_ADMINISTRACE_PRISTUPU_VYJIMKA_LEKARNIK_PRIDANA {
            get {
                return ResourceManager.GetString("MSG_ADMINISTRACE_PRISTUPU_VYJIMKA_LEKARNIK_PRIDANA", resourceCulture);
            }
        }
        
        public static string MSG_HOME_NEVYZVEDNUTE_RECEPTY {
            get {
                return ResourceManager.GetString("MSG_HOME_NEVYZVEDNUTE_RECEPTY", resourceCulture);
            }
        }
        
        public static string MSG_HOME_VICE_NEVYZVEDNUTYCH_RECEPTU {
            get {
                return ResourceManager.GetString("MSG_HOME_VICE_NEVYZVEDNUTYCH_RECEPTU", resourceCulture);
            }
        }
        
        public static string MSG_HOME_ZADNE_NEVYZVEDNUTE_RECEPTY {
            get {
                return ResourceManager.GetString("MSG_HOME_ZADNE_NEVYZVEDNUTE_RECEPTY", resourceCulture);
            }
        }
        
        public static string MSG_LOG_ZAZNAMU_ZOBRAZENO {
            get {
                return ResourceManager.GetString("MSG_LOG_ZAZNAMU_ZOBRAZENO", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_CHCETE_ODEBRAT_DITE {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_CHCETE_ODEBRAT_DITE", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_CHCETE_ODSTRANIT_ZARIZENI {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_CHCETE_ODSTRANIT_ZARIZENI", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_MOBIL_ODSTRANEN {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_MOBIL_ODSTRANEN", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_ULOZENO {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_ULOZENO", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENi_ULOZENO_ZKOPIROVAT_LOGIN {
            get {
                return ResourceManager.GetString("MSG_NASTAVENi_ULOZENO_ZKOPIROVAT_LOGIN", resourceCulture);
            }
        }
        
        public static string MSG_PACIENT_NEZTOTOZNEN {
            get {
                return ResourceManager.GetString("MSG_PACIENT_NEZTOTOZNEN", resourceCulture);
            }
        }
        
        public static string MSG_PACIENT_NEZTOTOZNEN_INFO {
            get {
                return ResourceManager.GetString("MSG_PACIENT_NEZTOTOZNEN_INFO", resourceCulture);
            }
        }
        
        public static string MSG_PACIENT_ZOBRAZENY_POUZE_ZTOTOZNENE_RECEPTY {
            get {
                return ResourceManager.GetString("MSG_PACIENT_ZOBRAZENY_POUZE_ZTOTOZNENE_RECEPTY", resourceCulture);
            }
        }
        
        public static string MSG_PREDPISU_NALEZENO {
            get {
                return ResourceManager.GetString("MSG_PREDPISU_NALEZENO", resourceCulture);
            }
        }
        
        public static string MSG_PREDPISY_NENALEZENY {
            get {
                return ResourceManager.GetString("MSG_PREDPISY_NENALEZENY", resourceCulture);
            }
        }
        
        public static string NASTAVENI_PRISTUPU_K_DATUM {
            get {
                return ResourceManager.GetString("NASTAVENI_PRISTUPU_K_DATUM", resourceCulture);
            }
        }
        
        public static string NASTAVENI_PRISTUPU_VYJIMKY {
            get {
                return ResourceManager.GetString("NASTAVENI_PRISTUPU_VYJIMKY", resourceCulture);
            }
        }
        
        public static string NASTAVENI_PRISTUPU_VYJIMKY_DETAIL {
            get {
                return ResourceManager.GetString("NASTAVENI_PRISTUPU_VYJIMKY_DETAIL", resourceCulture);
            }
        }
        
        public static string NASTAVENI_PRISTUPU_ZADNA_VYJIMKA {
            get {
                return ResourceManager.GetString("NASTAVENI_PRISTUPU_ZADNA_VYJIMKA", resourceCulture);
            }
        }
        
        public static string PREJIT_WEB_O_LECICH {
            get {
                return ResourceManager.GetString("PREJIT_WEB_O_LECICH", resourceCulture);
            }
        }
        
        public static string PREJIT_WEB_O_LEKU {
            get {
                return ResourceManager.GetString("PREJIT_WEB_O_LEKU", resourceCulture);
            }
        }
        
        public static string PRIDAT_DITE {
            get {
                return ResourceManager.GetString("PRIDAT_DITE", resourceCulture);
            }
        }
        
        public static string PRIHLASEN_ZA {
            get {
                return ResourceManager.GetString("PRIHLASEN_ZA", resourceCulture);
            }
        }
        
        public static string PRIHLASIT_SE_ZA {
            get {
                return ResourceManager.GetString("PRIHLASIT_SE_ZA", resourceCulture);
            }
        }
        
        public static string PRISTUP_K_MOBILNI_APLIKACI {
            get {
                return ResourceManager.GetString("PRISTUP_K_MOBILNI_APLIKACI", resourceCulture);
            }
        }
        
        public static string PRISTUP_K_MOBILNI_APLIKACI_DOCASNE {
            get {
                return ResourceManager.GetString("PRISTUP_K_MOBILNI_APLIKACI_DOCASNE", resourceCulture);
            }
        }
        
        public static string QR_PRO_PRISTUP_DO_MOBILNI_APLIKACE {
            get {
                return ResourceManager.GetString("QR_PRO_PRISTUP_DO_MOBILNI_APLIKACE", resourceCulture);
            }
        }
        
        public static string SPUSTIT_MOBILNI_APLIKACI {
            get {
                return ResourceManager.GetString("SPUSTIT_MOBILNI_APLIKACI", resourceCulture);
            }
        }
        
        public static string UI_APP_DOWNLOAD_ON_APP_STORE {
            get {
                return ResourceManager.GetString("UI_APP_DOWNLOAD_ON_APP_STORE", resourceCulture);
            }
        }
        
        public static string UI_APP_DOWNLOAD_ON_GOOGLE_PLAY {
            get {
                return ResourceManager.GetString("UI_APP_DOWNLOAD_ON_GOOGLE_PLAY", resourceCulture);
            }
        }
        
        public static string UI_NAINSTALUJTE_MOBILNI_APLIKACI {
            get {
                return ResourceManager.GetString("UI_NAINSTALUJTE_MOBILNI_APLIKACI", resourceCulture);
            }
        }
        
        public static string UI_NENI_SPAROVANO_MOBILNI_ZARIZENI {
            get {
                return ResourceManager.GetString("UI_NENI_SPAROVANO_MOBILNI_ZARIZENI", resourceCulture);
            }
        }
        
        public static string ULOZIT_NASTAVENI {
            get {
                return ResourceManager.GetString("ULOZIT_NASTAVENI", resourceCulture);
            }
        }
        
        public static string VAL_HLEDAT_PACIEMT_ID_POVINNE {
            get {
                return ResourceManager.GetString("VAL_HLEDAT_PACIEMT_ID_POVINNE", resourceCulture);
            }
        }
        
        public static string VYHLEDAT_RECEPTY {
            get {
                return ResourceManager.GetString("VYHLEDAT_RECEPTY", resourceCulture);
            }
        }
        
        public static string ZADNA_HISTORIE_LEKOVEHO_ZAZNAMU {
            get {
                return ResourceManager.GetString("ZADNA_HISTORIE_LEKOVEHO_ZAZNAMU", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT_HISTORII {
            get {
                return ResourceManager.GetString("ZOBRAZIT_HISTORII", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT_RECEPT {
            get {
                return ResourceManager.GetString("ZOBRAZIT_RECEPT", resourceCulture);
            }
        }
        
        public static string ZTOTOZNIT {
            get {
                return ResourceManager.GetString("ZTOTOZNIT", resourceCulture);
            }
        }
    }
}
