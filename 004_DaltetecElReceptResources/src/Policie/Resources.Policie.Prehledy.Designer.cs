namespace Daltetec.ElRecept.Resources.Policie {
    /// <summary>
    ///   Třída prostředku pro vyhledání lokalizovaných řetězců apod.
    /// </summary>
    // Tato třída byla automaticky vygenerována třídou StronglyTypedResourceBuilder
    // pomocí nástroje, například ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člena, upravte soubor .ResX a znovu spusťte nást. ResGen
    // se spuštěnou možností /str nebo znovu sestavte projekt VS.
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
        ///   Vrátí mezipaměti instance ResourceManager použité touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Policie.Prehledy", typeof(Prehledy).Assembly);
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
        
        public static string GUI_PREHLED_PACIENT_CELKEM {
            get {
                return ResourceManager.GetString("GUI_PREHLED_PACIENT_CELKEM", resourceCulture);
            }
        }
        
        public static string VAL_DATUM_OD_VETSI_DATUM_DO {
            get {
                return ResourceManager.GetString("VAL_DATUM_OD_VETSI_DATUM_DO", resourceCulture);
            }
        }
        
        public static string VAL_PACIENT_NENALEZEN {
            get {
                return ResourceManager.GetString("VAL_PACIENT_NENALEZEN", resourceCulture);
            }
        }
        
        public static string VAL_ROZDIL_DATUM_OD_DO_VETSI_NEZ_MESIC {
            get {
                return ResourceManager.GetString("VAL_ROZDIL_DATUM_OD_DO_VETSI_NEZ_MESIC", resourceCulture);
            }
        }
        
        public static string VAL_ROZDIL_DATUM_OD_DO_VETSI_NEZ_ROK {
            get {
                return ResourceManager.GetString("VAL_ROZDIL_DATUM_OD_DO_VETSI_NEZ_ROK", resourceCulture);
            }
        }
    }
}
