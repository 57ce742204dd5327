namespace Daltetec.ElRecept.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Menu {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Menu() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Menu", typeof(Menu).Assembly);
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

        public static string ABOUT {
            get {
                return ResourceManager.GetString("ABOUT", resourceCulture);
            }
        }
        
        public static string ADMIN_LOGY_ZAKLADNI {
            get {
                return ResourceManager.GetString("ADMIN_LOGY_ZAKLADNI", resourceCulture);
            }
        }
        
        public static string HOME {
            get {
                return ResourceManager.GetString("HOME", resourceCulture);
            }
        }
        
        public static string LEKAR_LEKOVY_ZAZNAM {
            get {
                return ResourceManager.GetString("LEKAR_LEKOVY_ZAZNAM", resourceCulture);
            }
        }
        
        public static string LEKAR_LEKOVY_ZAZNAM_POLOZKA {
            get {
                return ResourceManager.GetString("LEKAR_LEKOVY_ZAZNAM_POLOZKA", resourceCulture);
            }
        }
        
        public static string LEKAR_SEZNAM_RECEPTU {
            get {
                return ResourceManager.GetString("LEKAR_SEZNAM_RECEPTU", resourceCulture);
            }
        }
        
        public static string LEKAR_VYTORENI_RECEPTU {
            get {
                return ResourceManager.GetString("LEKAR_VYTORENI_RECEPTU", resourceCulture);
            }
        }
        
        public static string LEKARNIK_LEKOVY_ZAZNAM {
            get {
                return ResourceManager.GetString("LEKARNIK_LEKOVY_ZAZNAM", resourceCulture);
            }
        }
        
        public static string LEKARNIK_PRESHRANICNI_VYDEJ {
            get {
                return ResourceManager.GetString("LEKARNIK_PRESHRANICNI_VYDEJ", resourceCulture);
            }
        }
        
        public static string LEKARNIK_VYHLEDAT_RECEPT {
            get {
                return ResourceManager.GetString("LEKARNIK_VYHLEDAT_RECEPT", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_ADMINISTRACE_PRISTUPU {
            get {
                return ResourceManager.GetString("MINISTERSTVO_ADMINISTRACE_PRISTUPU", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_KONTROLA_NOTIFIKACE {
            get {
                return ResourceManager.GetString("MINISTERSTVO_KONTROLA_NOTIFIKACE", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_NACTENI_NASTAVENI_LZ {
            get {
                return ResourceManager.GetString("MINISTERSTVO_NACTENI_NASTAVENI_LZ", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_PREHLED_PREDPISU {
            get {
                return ResourceManager.GetString("MINISTERSTVO_PREHLED_PREDPISU", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_PREHLED_PREDPISU_SHORT {
            get {
                return ResourceManager.GetString("MINISTERSTVO_PREHLED_PREDPISU_SHORT", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_PREHLED_VYDEJU {
            get {
                return ResourceManager.GetString("MINISTERSTVO_PREHLED_VYDEJU", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_PREHLED_VYDEJU_SHORT {
            get {
                return ResourceManager.GetString("MINISTERSTVO_PREHLED_VYDEJU_SHORT", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_SEZNAM_HISTORIE {
            get {
                return ResourceManager.GetString("MINISTERSTVO_SEZNAM_HISTORIE", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_SEZNAM_LOGU {
            get {
                return ResourceManager.GetString("MINISTERSTVO_SEZNAM_LOGU", resourceCulture);
            }
        }
        
        public static string MINISTERSTVO_SEZNAM_LOGU_VYDEJE {
            get {
                return ResourceManager.GetString("MINISTERSTVO_SEZNAM_LOGU_VYDEJE", resourceCulture);
            }
        }
        
        public static string NASTAVENI {
            get {
                return ResourceManager.GetString("NASTAVENI", resourceCulture);
            }
        }
        
        public static string PACIENT_ADMINISTRACE_PRISTUPU {
            get {
                return ResourceManager.GetString("PACIENT_ADMINISTRACE_PRISTUPU", resourceCulture);
            }
        }
        
        public static string PACIENT_LEKOVY_ZAZNAM {
            get {
                return ResourceManager.GetString("PACIENT_LEKOVY_ZAZNAM", resourceCulture);
            }
        }
        
        public static string PACIENT_SEZNAM_HISTORIE {
            get {
                return ResourceManager.GetString("PACIENT_SEZNAM_HISTORIE", resourceCulture);
            }
        }
        
        public static string PACIENT_SEZNAM_NEVYDANYCN_RECEPTU {
            get {
                return ResourceManager.GetString("PACIENT_SEZNAM_NEVYDANYCN_RECEPTU", resourceCulture);
            }
        }
        
        public static string PACIENT_SEZNAM_RECEPTU {
            get {
                return ResourceManager.GetString("PACIENT_SEZNAM_RECEPTU", resourceCulture);
            }
        }
        
        public static string PACIENT_VYHLEDANI_RECEPTU {
            get {
                return ResourceManager.GetString("PACIENT_VYHLEDANI_RECEPTU", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_DLE_SARZE {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_DLE_SARZE", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_DLE_SARZE_SHORT {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_DLE_SARZE_SHORT", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_SHORT {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_SHORT", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_LEKARE {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_LEKARE", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_LEKARE_SHORT {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_LEKARE_SHORT", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_LEKARNU {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_LEKARNU", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_LEKARNU_SHORT {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_LEKARNU_SHORT", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_PACIENTA {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_PACIENTA", resourceCulture);
            }
        }
        
        public static string POLICIE_PREHLED_VYDEJU_ZA_PACIENTA_SHORT {
            get {
                return ResourceManager.GetString("POLICIE_PREHLED_VYDEJU_ZA_PACIENTA_SHORT", resourceCulture);
            }
        }
        
        public static string POLICIE_VYHLEDANI_RECEPTU {
            get {
                return ResourceManager.GetString("POLICIE_VYHLEDANI_RECEPTU", resourceCulture);
            }
        }
        
        public static string TOGGLE_NAVIGATION {
            get {
                return ResourceManager.GetString("TOGGLE_NAVIGATION", resourceCulture);
            }
        }
    }
}
