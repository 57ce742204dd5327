namespace Daltetec.ElRecept.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Common {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Common() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Common", typeof(Common).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledávání prostředků pomocí této třídy prostředků.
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

        public static string ADD {
            get {
                return ResourceManager.GetString("ADD", resourceCulture);
            }
        }
        
        public static string ADRESA {
            get {
                return ResourceManager.GetString("ADRESA", resourceCulture);
            }
        }
        
        public static string ADRESA_SELLANOR {
            get {
                return ResourceManager.GetString("ADRESA_SELLANOR", resourceCulture);
            }
        }
        
        public static string AKCE {
            get {
                return ResourceManager.GetString("AKCE", resourceCulture);
            }
        }
        
        public static string CELKEM_ZAZNAMU {
            get {
                return ResourceManager.GetString("CELKEM_ZAZNAMU", resourceCulture);
            }
        }
        
        public static string CLOSE {
            get {
                return ResourceManager.GetString("CLOSE", resourceCulture);
            }
        }
        
        public static string CLOSE_GUIDE {
            get {
                return ResourceManager.GetString("CLOSE_GUIDE", resourceCulture);
            }
        }
        
        public static string CONFIRM {
            get {
                return ResourceManager.GetString("CONFIRM", resourceCulture);
            }
        }
        
        public static string CONTACT_US {
            get {
                return ResourceManager.GetString("CONTACT_US", resourceCulture);
            }
        }
        
        public static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        public static string DESELECT_ALL {
            get {
                return ResourceManager.GetString("DESELECT_ALL", resourceCulture);
            }
        }
        
        public static string DETAIL {
            get {
                return ResourceManager.GetString("DETAIL", resourceCulture);
            }
        }
        
        public static string DOWNLOAD {
            get {
                return ResourceManager.GetString("DOWNLOAD", resourceCulture);
            }
        }
        
        public static string DOWNLOAD_32_BIT {
            get {
                return ResourceManager.GetString("DOWNLOAD_32_BIT", resourceCulture);
            }
        }
        
        public static string DOWNLOAD_64_BIT {
            get {
                return ResourceManager.GetString("DOWNLOAD_64_BIT", resourceCulture);
            }
        }
        
        public static string EMAIL {
            get {
                return ResourceManager.GetString("EMAIL", resourceCulture);
            }
        }
        
        public static string ERR_F5_REQUEST_BLOCKED {
            get {
                return ResourceManager.GetString("ERR_F5_REQUEST_BLOCKED", resourceCulture);
            }
        }
        
        public static string ERR_PREDPIS_NENALEZEN {
            get {
                return ResourceManager.GetString("ERR_PREDPIS_NENALEZEN", resourceCulture);
            }
        }
        
        public static string ERR_SUBJECT_HEADER_NOT_FOUND {
            get {
                return ResourceManager.GetString("ERR_SUBJECT_HEADER_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string ERR_VYDEJ_NENALEZEN {
            get {
                return ResourceManager.GetString("ERR_VYDEJ_NENALEZEN", resourceCulture);
            }
        }
        
        public static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        public static string FAX {
            get {
                return ResourceManager.GetString("FAX", resourceCulture);
            }
        }
        
        public static string HISTORIE {
            get {
                return ResourceManager.GetString("HISTORIE", resourceCulture);
            }
        }
        
        public static string HLEDAT_RECEPT {
            get {
                return ResourceManager.GetString("HLEDAT_RECEPT", resourceCulture);
            }
        }
        
        public static string INFORMACE {
            get {
                return ResourceManager.GetString("INFORMACE", resourceCulture);
            }
        }
        
        public static string LANG_CS {
            get {
                return ResourceManager.GetString("LANG_CS", resourceCulture);
            }
        }
        
        public static string LANG_EN {
            get {
                return ResourceManager.GetString("LANG_EN", resourceCulture);
            }
        }
        
        public static string LEGISLATIVA {
            get {
                return ResourceManager.GetString("LEGISLATIVA", resourceCulture);
            }
        }
        
        public static string MORE_ABOUT_APPLICATION {
            get {
                return ResourceManager.GetString("MORE_ABOUT_APPLICATION", resourceCulture);
            }
        }
        
        public static string MSG_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("MSG_ACCESS_DENIED", resourceCulture);
            }
        }
        
        public static string MSG_AUTOCOMPLETE_MORE_ITEMS_FOUND {
            get {
                return ResourceManager.GetString("MSG_AUTOCOMPLETE_MORE_ITEMS_FOUND", resourceCulture);
            }
        }
        
        public static string MSG_COOKIES_NEPODPOROVANE {
            get {
                return ResourceManager.GetString("MSG_COOKIES_NEPODPOROVANE", resourceCulture);
            }
        }
        
        public static string MSG_ERROR_OCCURED {
            get {
                return ResourceManager.GetString("MSG_ERROR_OCCURED", resourceCulture);
            }
        }
        
        public static string MSG_HELP_NOT_FOUND {
            get {
                return ResourceManager.GetString("MSG_HELP_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string MSG_INLINE_JAVASCRIPT_ZABLOKOVAN {
            get {
                return ResourceManager.GetString("MSG_INLINE_JAVASCRIPT_ZABLOKOVAN", resourceCulture);
            }
        }
        
        public static string MSG_JAVASCRIPT_ZABLOKOVAN {
            get {
                return ResourceManager.GetString("MSG_JAVASCRIPT_ZABLOKOVAN", resourceCulture);
            }
        }
        
        public static string MSG_LEKOVY_ZAZNAM_NENALEZENO {
            get {
                return ResourceManager.GetString("MSG_LEKOVY_ZAZNAM_NENALEZENO", resourceCulture);
            }
        }
        
        public static string MSG_LEKOVY_ZAZNAM_POLOZEK_NALEZENO {
            get {
                return ResourceManager.GetString("MSG_LEKOVY_ZAZNAM_POLOZEK_NALEZENO", resourceCulture);
            }
        }
        
        public static string MSG_LOGIN_FAILED {
            get {
                return ResourceManager.GetString("MSG_LOGIN_FAILED", resourceCulture);
            }
        }
        
        public static string MSG_LOGIN_FAILED_NIA {
            get {
                return ResourceManager.GetString("MSG_LOGIN_FAILED_NIA", resourceCulture);
            }
        }
        
        public static string MSG_NACITAM_DATA {
            get {
                return ResourceManager.GetString("MSG_NACITAM_DATA", resourceCulture);
            }
        }
        
        public static string MSG_PRIMARNI_SYSTEM_DOSTUPNY {
            get {
                return ResourceManager.GetString("MSG_PRIMARNI_SYSTEM_DOSTUPNY", resourceCulture);
            }
        }
        
        public static string MSG_PRIMARNI_SYSTEM_NEDOSTUPNY {
            get {
                return ResourceManager.GetString("MSG_PRIMARNI_SYSTEM_NEDOSTUPNY", resourceCulture);
            }
        }
        
        public static string MSG_TOTO_JE_ZALOZNI_SYSTEM {
            get {
                return ResourceManager.GetString("MSG_TOTO_JE_ZALOZNI_SYSTEM", resourceCulture);
            }
        }
        
        public static string MSG_UKLADAM_DATA {
            get {
                return ResourceManager.GetString("MSG_UKLADAM_DATA", resourceCulture);
            }
        }
        
        public static string NEED_HELP {
            get {
                return ResourceManager.GetString("NEED_HELP", resourceCulture);
            }
        }
        
        public static string NELZE_ZOBRAZIT {
            get {
                return ResourceManager.GetString("NELZE_ZOBRAZIT", resourceCulture);
            }
        }
        
        public static string NENI_OPAKOVACI_RECEPT {
            get {
                return ResourceManager.GetString("NENI_OPAKOVACI_RECEPT", resourceCulture);
            }
        }
        
        public static string NEXT {
            get {
                return ResourceManager.GetString("NEXT", resourceCulture);
            }
        }
        
        public static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        public static string NOTIFIKACE_LP {
            get {
                return ResourceManager.GetString("NOTIFIKACE_LP", resourceCulture);
            }
        }
        
        public static string NOTIFIKACE_PRIORITY {
            get {
                return ResourceManager.GetString("NOTIFIKACE_PRIORITY", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string PAGE_CODE {
            get {
                return ResourceManager.GetString("PAGE_CODE", resourceCulture);
            }
        }
        
        public static string PDF {
            get {
                return ResourceManager.GetString("PDF", resourceCulture);
            }
        }
        
        public static string PREV {
            get {
                return ResourceManager.GetString("PREV", resourceCulture);
            }
        }
        
        public static string PRINT {
            get {
                return ResourceManager.GetString("PRINT", resourceCulture);
            }
        }
        
        public static string REMOVE {
            get {
                return ResourceManager.GetString("REMOVE", resourceCulture);
            }
        }
        
        public static string REMOVE_SELECTED {
            get {
                return ResourceManager.GetString("REMOVE_SELECTED", resourceCulture);
            }
        }
        
        public static string SELECT {
            get {
                return ResourceManager.GetString("SELECT", resourceCulture);
            }
        }
        
        public static string SELECT_ALL {
            get {
                return ResourceManager.GetString("SELECT_ALL", resourceCulture);
            }
        }
        
        public static string SERVER_NAME {
            get {
                return ResourceManager.GetString("SERVER_NAME", resourceCulture);
            }
        }
        
        public static string SHOW_DETAIL {
            get {
                return ResourceManager.GetString("SHOW_DETAIL", resourceCulture);
            }
        }
        
        public static string STORNO {
            get {
                return ResourceManager.GetString("STORNO", resourceCulture);
            }
        }
        
        public static string TELEFON {
            get {
                return ResourceManager.GetString("TELEFON", resourceCulture);
            }
        }
        
        public static string TESTING_ENVIRONMENT {
            get {
                return ResourceManager.GetString("TESTING_ENVIRONMENT", resourceCulture);
            }
        }
        
        public static string TOP {
            get {
                return ResourceManager.GetString("TOP", resourceCulture);
            }
        }
        
        public static string VERSION {
            get {
                return ResourceManager.GetString("VERSION", resourceCulture);
            }
        }
        
        public static string VERSION_SIGNER {
            get {
                return ResourceManager.GetString("VERSION_SIGNER", resourceCulture);
            }
        }
        
        public static string VYHLASKA_O_KONOPI {
            get {
                return ResourceManager.GetString("VYHLASKA_O_KONOPI", resourceCulture);
            }
        }
        
        public static string VYHLASKA_O_LEKARENSKE_PRAXI {
            get {
                return ResourceManager.GetString("VYHLASKA_O_LEKARENSKE_PRAXI", resourceCulture);
            }
        }

        public static string VYHLASKA_O_ZDRAVOTNICH_SLUZBACH {
            get {
                return ResourceManager.GetString("VYHLASKA_O_ZDRAVOTNICH_SLUZBACH", resourceCulture);
            }
        }
        
        public static string VYHLASKA_O_ZPUSOBU_PREDEPISOVANI {
            get {
                return ResourceManager.GetString("VYHLASKA_O_ZPUSOBU_PREDEPISOVANI", resourceCulture);
            }
        }

        public static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        
        public static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
        
        public static string ZAKON_O_LECIVECH {
            get {
                return ResourceManager.GetString("ZAKON_O_LECIVECH", resourceCulture);
            }
        }
        
        public static string ZAZNAM_RECEPTU {
            get {
                return ResourceManager.GetString("ZAZNAM_RECEPTU", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT {
            get {
                return ResourceManager.GetString("ZOBRAZIT", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT_NOTIFIKACI {
            get {
                return ResourceManager.GetString("ZOBRAZIT_NOTIFIKACI", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT_PREHLED {
            get {
                return ResourceManager.GetString("ZOBRAZIT_PREHLED", resourceCulture);
            }
        }
        
        public static string ZPET {
            get {
                return ResourceManager.GetString("ZPET", resourceCulture);
            }
        }
    }
}
