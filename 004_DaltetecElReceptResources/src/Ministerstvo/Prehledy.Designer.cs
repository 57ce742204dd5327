namespace Daltetec.ElRecept.Resources.Ministerstvo {
    /// <summary>
    ///   Třída prostředků se silnými typy, která se používá například k vyhledání lokalizovaných řetězců atd.
    /// </summary>
    // Tato třída byla automaticky vygenerována nástrojem StronglyTypedResourceBuilder
    // class pomocí třídy StronglyTypedResourceBuilder
    // s nástrojem ResGen nebo sadou Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a pak spusťte nástroj ResGen
    // s přepínačem /str nebo se znovu spusťte ze sady VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Prehledy {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Prehledy() {
        }
        
        /// <summary>
        ///   Vrátí instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Ministerstvo.Prehledy", typeof(Prehledy).Assembly);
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
        
        public static string DETAIL_LOG_ZAZNAMU {
            get {
                return ResourceManager.GetString("DETAIL_LOG_ZAZNAMU", resourceCulture);
            }
        }
        
        public static string MSG_LOG_ZAZNAMU_ZOBRAZENO {
            get {
                return ResourceManager.GetString("MSG_LOG_ZAZNAMU_ZOBRAZENO", resourceCulture);
            }
        }
        
        public static string MSG_NACIST_DALSI {
            get {
                return ResourceManager.GetString("MSG_NACIST_DALSI", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_EMAIL_NESPRAVNY {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_EMAIL_NESPRAVNY", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_EMAIL_SPRAVNY {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_EMAIL_SPRAVNY", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_NEBYLA_POZADOVANA {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_NEBYLA_POZADOVANA", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_POZADOVANA_EMAIL {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_POZADOVANA_EMAIL", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_POZADOVANA_SMS {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_POZADOVANA_SMS", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_SMS_NESPRAVNE {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_SMS_NESPRAVNE", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVACE_SMS_SPRAVNE {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVACE_SMS_SPRAVNE", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVANO_EMAIL {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVANO_EMAIL", resourceCulture);
            }
        }
        
        public static string MSG_NOTIFIKOVANO_SMS {
            get {
                return ResourceManager.GetString("MSG_NOTIFIKOVANO_SMS", resourceCulture);
            }
        }
        
        public static string MSG_ZAZNAMU_NALEZENO {
            get {
                return ResourceManager.GetString("MSG_ZAZNAMU_NALEZENO", resourceCulture);
            }
        }
        
        public static string VAL_SEZNAM_LOGU_POUZE_JEDEN_DEN {
            get {
                return ResourceManager.GetString("VAL_SEZNAM_LOGU_POUZE_JEDEN_DEN", resourceCulture);
            }
        }
        
        public static string ZKONTROLOVAT_NOTIFIKACI {
            get {
                return ResourceManager.GetString("ZKONTROLOVAT_NOTIFIKACI", resourceCulture);
            }
        }
        
        public static string ZOBRAZIT_LOGY {
            get {
                return ResourceManager.GetString("ZOBRAZIT_LOGY", resourceCulture);
            }
        }
    }
}
