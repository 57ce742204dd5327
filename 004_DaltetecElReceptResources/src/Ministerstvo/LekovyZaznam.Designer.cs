namespace Daltetec.ElRecept.Resources.Ministerstvo {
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
    public class LekovyZaznam {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LekovyZaznam() {
        }
        
        /// <summary>
        ///   Vrátí instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Ministerstvo.LekovyZaznam", typeof(LekovyZaznam).Assembly);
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
        
        public static string ADM_PRISTUPU_NASTAVENI_PRISTUPU_DITETE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_NASTAVENI_PRISTUPU_DITETE", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_NASTAVENI_PRISTUPU_PACIENTA {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_NASTAVENI_PRISTUPU_PACIENTA", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_OVERENI_DITETE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_OVERENI_DITETE", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_OVERIT_DITE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_OVERIT_DITE", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_PRO_DITE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_PRO_DITE", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_PRO_PACIENTA {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_PRO_PACIENTA", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_VOLBA_PACIENTA {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_VOLBA_PACIENTA", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_ZTOTOZNENI_DITETE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_ZTOTOZNENI_DITETE", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_ZTOTOZNENI_PACIENTA {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_ZTOTOZNENI_PACIENTA", resourceCulture);
            }
        }
        
        public static string ADM_PRISTUPU_ZTOTOZNENI_ZAKONNEHO_ZASTUPCE {
            get {
                return ResourceManager.GetString("ADM_PRISTUPU_ZTOTOZNENI_ZAKONNEHO_ZASTUPCE", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_OVERUJI_DITE {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_OVERUJI_DITE", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ULOZENO_DITE {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ULOZENO_DITE", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ULOZENO_PACIENT {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ULOZENO_PACIENT", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ZADNA_VYJIMKA {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ZADNA_VYJIMKA", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_DITE {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_DITE", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_PACIENTA {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_PACIENTA", resourceCulture);
            }
        }
        
        public static string MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_ZASTUPCE {
            get {
                return ResourceManager.GetString("MSG_NASTAVENI_PRISTUPU_ZTOTOZNUJI_ZASTUPCE", resourceCulture);
            }
        }
        
        public static string MSG_VYDEJ_ODLISNY_PREDPISU {
            get {
                return ResourceManager.GetString("MSG_VYDEJ_ODLISNY_PREDPISU", resourceCulture);
            }
        }

        public static string PREHLED_NASTAVENI_SOUHLASU {
            get {
                return ResourceManager.GetString("PREHLED_NASTAVENI_SOUHLASU", resourceCulture);
            }
        }
        
        public static string VAL_POVOLENI_LEJKARUM_CHYBI {
            get {
                return ResourceManager.GetString("VAL_POVOLENI_LEJKARUM_CHYBI", resourceCulture);
            }
        }
    }
}
