namespace Daltetec.ElRecept.Resources.Lekar {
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
    public class About {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal About() {
        }
        
        /// <summary>
        ///   Vrátí instanci ResourceManager používanou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Daltetec.ElRecept.Resources.Lekar.About", typeof(About).Assembly);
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
        
        public static string H1 {
            get {
                return ResourceManager.GetString("H1", resourceCulture);
            }
        }
        
        public static string LINE1 {
            get {
                return ResourceManager.GetString("LINE1", resourceCulture);
            }
        }
        
        public static string LINE2 {
            get {
                return ResourceManager.GetString("LINE2", resourceCulture);
            }
        }
        
        public static string LINE3 {
            get {
                return ResourceManager.GetString("LINE3", resourceCulture);
            }
        }
        
        public static string SIGNER_DOWNLOAD_INFO {
            get {
                return ResourceManager.GetString("SIGNER_DOWNLOAD_INFO", resourceCulture);
            }
        }
    }
}
