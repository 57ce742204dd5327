namespace Daltetec.ElRecept.Data.ErpLekarServices {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_predpisu_doklad_odpoved_type {
        
        private string iD_DokladuField;
        
        private System.DateTime datumVystaveniField;
        
        private System.DateTime platnostDoField;
        
        private System.DateTime vypisDoField;
        
        private bool vypisDoFieldSpecified;
        
        private bool akutniField;

        private bool akutniFieldSpecified;

        private bool rodinaField;

        private bool rodinaFieldSpecified;

        private bool preshranicniField;

        private bool preshranicniFieldSpecified;

        private int opakovaniField;

        private bool opakovaniFieldSpecified;

        private nacteni_pacient_type pacientField;

        private nacteni_predepisujici_type predepisujiciField;

        private nacteni_doporucujici_type doporucujiciField;

        private nacteni_revize_type revizeField;

        private nacteni_predepsany_lp_erp_type[] pLPField;

        private string poznField;

        private upozornit_lekare upozornitLekareField;

        private bool upozornitLekareFieldSpecified;

        private stav_elektronickeho_receptu stavField;

        private nacteni_zkraceny_vydej_erp_doklad_odpoved_type[] vydejField;

        private System.DateTime zmenaField;

        private System.DateTime zalozeniField;

        /// <remarks/>
        public string ID_Dokladu {
            get {
                return this.iD_DokladuField;
            }
            set {
                this.iD_DokladuField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumVystaveni {
            get {
                return this.datumVystaveniField;
            }
            set {
                this.datumVystaveniField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlatnostDo {
            get {
                return this.platnostDoField;
            }
            set {
                this.platnostDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime VypisDo {
            get {
                return this.vypisDoField;
            }
            set {
                this.vypisDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VypisDoSpecified {
            get {
                return this.vypisDoFieldSpecified;
            }
            set {
                this.vypisDoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Akutni {
            get {
                return this.akutniField;
            }
            set {
                this.akutniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AkutniSpecified {
            get {
                return this.akutniFieldSpecified;
            }
            set {
                this.akutniFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Rodina {
            get {
                return this.rodinaField;
            }
            set {
                this.rodinaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RodinaSpecified {
            get {
                return this.rodinaFieldSpecified;
            }
            set {
                this.rodinaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Preshranicni {
            get {
                return this.preshranicniField;
            }
            set {
                this.preshranicniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreshranicniSpecified {
            get {
                return this.preshranicniFieldSpecified;
            }
            set {
                this.preshranicniFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Opakovani {
            get {
                return this.opakovaniField;
            }
            set {
                this.opakovaniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpakovaniSpecified {
            get {
                return this.opakovaniFieldSpecified;
            }
            set {
                this.opakovaniFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public nacteni_pacient_type Pacient {
            get {
                return this.pacientField;
            }
            set {
                this.pacientField = value;
            }
        }
        
        /// <remarks/>
        public nacteni_predepisujici_type Predepisujici {
            get {
                return this.predepisujiciField;
            }
            set {
                this.predepisujiciField = value;
            }
        }
        
        /// <remarks/>
        public nacteni_doporucujici_type Doporucujici {
            get {
                return this.doporucujiciField;
            }
            set {
                this.doporucujiciField = value;
            }
        }

        /// <remarks/>
        public nacteni_revize_type Revize {
            get {
                return this.revizeField;
            }
            set {
                this.revizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PLP")]
        public nacteni_predepsany_lp_erp_type[] PLP {
            get {
                return this.pLPField;
            }
            set {
                this.pLPField = value;
            }
        }
        
        /// <remarks/>
        public string Pozn {
            get {
                return this.poznField;
            }
            set {
                this.poznField = value;
            }
        }
        
        /// <remarks/>
        public upozornit_lekare UpozornitLekare {
            get {
                return this.upozornitLekareField;
            }
            set {
                this.upozornitLekareField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpozornitLekareSpecified {
            get {
                return this.upozornitLekareFieldSpecified;
            }
            set {
                this.upozornitLekareFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public stav_elektronickeho_receptu Stav {
            get {
                return this.stavField;
            }
            set {
                this.stavField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Vydej")]
        public nacteni_zkraceny_vydej_erp_doklad_odpoved_type[] Vydej {
            get {
                return this.vydejField;
            }
            set {
                this.vydejField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Zmena {
            get {
                return this.zmenaField;
            }
            set {
                this.zmenaField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Zalozeni {
            get {
                return this.zalozeniField;
            }
            set {
                this.zalozeniField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_predpisu_erp_odpoved_type {
        
        private nacteni_predpisu_doklad_odpoved_type dokladField;
        
        private zprava_odpoved_type zpravaField;
        
        /// <remarks/>
        public nacteni_predpisu_doklad_odpoved_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_odpoved_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class ulozeni_lp_odpoved_type {
        
        private string iD_LP_ZdrojField;
        
        private string iD_LPField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ID_LP_Zdroj {
            get {
                return this.iD_LP_ZdrojField;
            }
            set {
                this.iD_LP_ZdrojField = value;
            }
        }
        
        /// <remarks/>
        public string ID_LP {
            get {
                return this.iD_LPField;
            }
            set {
                this.iD_LPField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class ulozeni_dokladu_doklad_odpoved_type {
        
        private string iD_DokladuField;
        
        private ulozeni_lp_odpoved_type[] lpField;

        /// <remarks/>
        public string ID_Dokladu {
            get {
                return this.iD_DokladuField;
            }
            set {
                this.iD_DokladuField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LP")]
        public ulozeni_lp_odpoved_type[] LP {
            get {
                return this.lpField;
            }
            set {
                this.lpField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class ulozeni_dokladu_odpoved_type {
        
        private ulozeni_dokladu_doklad_odpoved_type dokladField;
        
        private chyba_type[] chybaField;
        
        private zprava_odpoved_type zpravaField;
        
        /// <remarks/>
        public ulozeni_dokladu_doklad_odpoved_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Chyba")]
        public chyba_type[] Chyba {
            get {
                return this.chybaField;
            }
            set {
                this.chybaField = value;
            }
        }
        
        /// <remarks/>
        public zprava_odpoved_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class chyba_type {
        
        private string kodField;
        
        private string skupinaField;
        
        private string popisField;
        
        private string doporuceniField;
        
        /// <remarks/>
        public string Kod {
            get {
                return this.kodField;
            }
            set {
                this.kodField = value;
            }
        }
        
        /// <remarks/>
        public string Skupina {
            get {
                return this.skupinaField;
            }
            set {
                this.skupinaField = value;
            }
        }
        
        /// <remarks/>
        public string Popis {
            get {
                return this.popisField;
            }
            set {
                this.popisField = value;
            }
        }
        
        /// <remarks/>
        public string Doporuceni {
            get {
                return this.doporuceniField;
            }
            set {
                this.doporuceniField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zruseni_vydeje_erp_doklad_dotaz_type))]
    public partial class zruseni_dokladu_doklad_dotaz_type {
        
        private string uzivatelField;
        
        private string pracovisteField;
        
        private string iD_DokladuField;
        
        private string autorizacniIDField;
        
        private System.DateTime datumZruseniField;
        
        private string duvodZruseniField;
        
        /// <remarks/>
        public string Uzivatel {
            get {
                return this.uzivatelField;
            }
            set {
                this.uzivatelField = value;
            }
        }
        
        /// <remarks/>
        public string Pracoviste {
            get {
                return this.pracovisteField;
            }
            set {
                this.pracovisteField = value;
            }
        }
        
        /// <remarks/>
        public string ID_Dokladu {
            get {
                return this.iD_DokladuField;
            }
            set {
                this.iD_DokladuField = value;
            }
        }
        
        /// <remarks/>
        public string AutorizacniID {
            get {
                return this.autorizacniIDField;
            }
            set {
                this.autorizacniIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumZruseni {
            get {
                return this.datumZruseniField;
            }
            set {
                this.datumZruseniField = value;
            }
        }
        
        /// <remarks/>
        public string DuvodZruseni {
            get {
                return this.duvodZruseniField;
            }
            set {
                this.duvodZruseniField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class zruseni_vydeje_erp_doklad_dotaz_type : zruseni_dokladu_doklad_dotaz_type {
        
        private string iD_Dokladu_ERPField;
        
        private stav_elektronickeho_receptu stav_ERPField;
        
        private System.DateTime vypisDo_ERPField;
        
        private bool vypisDo_ERPFieldSpecified;
        
        /// <remarks/>
        public string ID_Dokladu_ERP {
            get {
                return this.iD_Dokladu_ERPField;
            }
            set {
                this.iD_Dokladu_ERPField = value;
            }
        }
        
        /// <remarks/>
        public stav_elektronickeho_receptu Stav_ERP {
            get {
                return this.stav_ERPField;
            }
            set {
                this.stav_ERPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime VypisDo_ERP {
            get {
                return this.vypisDo_ERPField;
            }
            set {
                this.vypisDo_ERPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VypisDo_ERPSpecified {
            get {
                return this.vypisDo_ERPFieldSpecified;
            }
            set {
                this.vypisDo_ERPFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class zruseni_dokladu_dotaz_type {
        
        private zruseni_dokladu_doklad_dotaz_type dokladField;
        
        private zprava_dotaz_type zpravaField;
        
        /// <remarks/>
        public zruseni_dokladu_doklad_dotaz_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_dotaz_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class cis_chyb_verze_odpoved_type {

        private chyba_type[] chybaField;

        private zprava_odpoved_type zpravaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Chyba")]
        public chyba_type[] Chyba {
            get {
                return this.chybaField;
            }
            set {
                this.chybaField = value;
            }
        }
        
        /// <remarks/>
        public zprava_odpoved_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class zprava_bez_dotaz_type {
        
        private pristupujici_doklad_dotaz_type dokladField;
        
        private zprava_dotaz_type zpravaField;

        /// <remarks/>
        public pristupujici_doklad_dotaz_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_dotaz_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class typ_dokladu_type {
        
        private string verzeField;
        
        private string prefixField;
        
        private string popisField;
        
        private System.DateTime platOdField;
        
        private System.DateTime platDoField;
        
        private bool platDoFieldSpecified;

        /// <remarks/>
        public string Verze {
            get {
                return this.verzeField;
            }
            set {
                this.verzeField = value;
            }
        }
        
        /// <remarks/>
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }
        
        /// <remarks/>
        public string Popis {
            get {
                return this.popisField;
            }
            set {
                this.popisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlatOd {
            get {
                return this.platOdField;
            }
            set {
                this.platOdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlatDo {
            get {
                return this.platDoField;
            }
            set {
                this.platDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlatDoSpecified {
            get {
                return this.platDoFieldSpecified;
            }
            set {
                this.platDoFieldSpecified = value;
            }
        }
    }
    
 

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class verze_aplikace_type {
        
        private string verzeField;
        
        private string nazevField;
        
        private typ_dokladu_type[] dokladField;

        /// <remarks/>
        public string Verze {
            get {
                return this.verzeField;
            }
            set {
                this.verzeField = value;
            }
        }
        
        /// <remarks/>
        public string Nazev {
            get {
                return this.nazevField;
            }
            set {
                this.nazevField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Doklad")]
        public typ_dokladu_type[] Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class app_info_odpoved_type {
        
        private verze_aplikace_type aktualniVerzeField;

        private System.DateTime datumCasServeruField;
        
        /// <remarks/>
        public verze_aplikace_type AktualniVerze {
            get {
                return this.aktualniVerzeField;
            }
            set {
                this.aktualniVerzeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DatumCasServeru {
            get {
                return this.datumCasServeruField;
            }
            set {
                this.datumCasServeruField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class app_info_dotaz_type {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_informace_o_zrusenem_dokladu_doklad_odpoved_type {
        
        private zruseni_type informaceOZruseniField;
        
        /// <remarks/>
        public zruseni_type InformaceOZruseni {
            get {
                return this.informaceOZruseniField;
            }
            set {
                this.informaceOZruseniField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_informace_o_zrusenem_dokladu_odpoved_type {
        
        private nacteni_informace_o_zrusenem_dokladu_doklad_odpoved_type dokladField;
        
        private zprava_odpoved_type zpravaField;
        
        /// <remarks/>
        public nacteni_informace_o_zrusenem_dokladu_doklad_odpoved_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_odpoved_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class identifikace_dokladu_type {
        
        private string iD_PodaniField;
        
        private string iD_DokladuField;
        
        /// <remarks/>
        public string ID_Podani {
            get {
                return this.iD_PodaniField;
            }
            set {
                this.iD_PodaniField = value;
            }
        }
        
        /// <remarks/>
        public string ID_Dokladu {
            get {
                return this.iD_DokladuField;
            }
            set {
                this.iD_DokladuField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_dokladu_doklad_dotaz_type {
        
        private identifikace_pristupujiciho_type pristupujiciField;

        private identifikace_dokladu_type identifikatorField;

        /// <remarks/>
        public identifikace_pristupujiciho_type Pristupujici {
            get {
                return this.pristupujiciField;
            }
            set {
                this.pristupujiciField = value;
            }
        }
        
        /// <remarks/>
        public identifikace_dokladu_type Identifikator {
            get {
                return this.identifikatorField;
            }
            set {
                this.identifikatorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_dokladu_dotaz_type {
        
        private nacteni_dokladu_doklad_dotaz_type dokladField;
        
        private zprava_dotaz_type zpravaField;
        
        /// <remarks/>
        public nacteni_dokladu_doklad_dotaz_type Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_dotaz_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class nacteni_zkraceny_predpis_erp_doklad_odpoved_type {
        
        private string iD_DokladuField;
        
        private System.DateTime datumVystaveniField;
        
        private System.DateTime platnostDoField;
        
        private System.DateTime vypisDoField;
        
        private bool vypisDoFieldSpecified;
        
        private string nazevPZSField;
        
        private string jmenoPredepisujicihoField;
        
        private int opakovaniField;
        
        private bool opakovaniFieldSpecified;
        
        private nacteni_zkraceny_lp_type[] pLPField;
        
        private string poznField;
        
        private stav_elektronickeho_receptu stavField;
        
        private System.DateTime zmenaField;
        
        private System.DateTime zalozeniField;
        
        private zruseni_type zruseniField;
        
        /// <remarks/>
        public string ID_Dokladu {
            get {
                return this.iD_DokladuField;
            }
            set {
                this.iD_DokladuField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumVystaveni {
            get {
                return this.datumVystaveniField;
            }
            set {
                this.datumVystaveniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlatnostDo {
            get {
                return this.platnostDoField;
            }
            set {
                this.platnostDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime VypisDo {
            get {
                return this.vypisDoField;
            }
            set {
                this.vypisDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VypisDoSpecified {
            get {
                return this.vypisDoFieldSpecified;
            }
            set {
                this.vypisDoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string NazevPZS {
            get {
                return this.nazevPZSField;
            }
            set {
                this.nazevPZSField = value;
            }
        }
        
        /// <remarks/>
        public string JmenoPredepisujiciho {
            get {
                return this.jmenoPredepisujicihoField;
            }
            set {
                this.jmenoPredepisujicihoField = value;
            }
        }
        
        /// <remarks/>
        public int Opakovani {
            get {
                return this.opakovaniField;
            }
            set {
                this.opakovaniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpakovaniSpecified {
            get {
                return this.opakovaniFieldSpecified;
            }
            set {
                this.opakovaniFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PLP")]
        public nacteni_zkraceny_lp_type[] PLP {
            get {
                return this.pLPField;
            }
            set {
                this.pLPField = value;
            }
        }
        
        /// <remarks/>
        public string Pozn {
            get {
                return this.poznField;
            }
            set {
                this.poznField = value;
            }
        }
        
        /// <remarks/>
        public stav_elektronickeho_receptu Stav {
            get {
                return this.stavField;
            }
            set {
                this.stavField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Zmena {
            get {
                return this.zmenaField;
            }
            set {
                this.zmenaField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Zalozeni {
            get {
                return this.zalozeniField;
            }
            set {
                this.zalozeniField = value;
            }
        }
        
        /// <remarks/>
        public zruseni_type Zruseni {
            get {
                return this.zruseniField;
            }
            set {
                this.zruseniField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class seznam_predpisu_erp_odpoved_type {
        
        private nacteni_zkraceny_predpis_erp_doklad_odpoved_type[] dokladField;
        
        private zprava_odpoved_type zpravaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Doklad")]
        public nacteni_zkraceny_predpis_erp_doklad_odpoved_type[] Doklad {
            get {
                return this.dokladField;
            }
            set {
                this.dokladField = value;
            }
        }
        
        /// <remarks/>
        public zprava_odpoved_type Zprava {
            get {
                return this.zpravaField;
            }
            set {
                this.zpravaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2102.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sellanor.cz/erp/201704")]
    public partial class filtr_doklady_type {
        
        private System.DateTime datumOdField;
        
        private System.DateTime casOdField;
        
        private bool casOdFieldSpecified;

        private System.DateTime datumDoField;
        
        private System.DateTime casDoField;
        
        private bool casDoFieldSpecified;
        
        private int limitField;
        
        private string iD_PacientaField;
        
        private string cP_PacientaField;
        
        private string obsahField;
        
        private stav_elektronickeho_receptu[] stavField;
        
        private bool vlastniField;
        
        private bool vlastniFieldSpecified;
        
        private bool lpField;
        
        private bool lpFieldSpecified;
        
        private string duvodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumOd {
            get {
                return this.datumOdField;
            }
            set {
                this.datumOdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasOd {
            get {
                return this.casOdField;
            }
            set {
                this.casOdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CasOdSpecified {
            get {
                return this.casOdFieldSpecified;
            }
            set {
                this.casOdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumDo {
            get {
                return this.datumDoField;
            }
            set {
                this.datumDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime CasDo {
            get {
                return this.casDoField;
            }
            set {
                this.casDoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CasDoSpecified {
            get {
                return this.casDoFieldSpecified;
            }
            set {
                this.casDoFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
        /// <remarks/>
        public string ID_Pacienta {
            get {
                return this.iD_PacientaField;
            }
            set {
                this.iD_PacientaField = value;
            }
        }
        
        /// <remarks/>
        public string CP_Pacienta {
            get {
                return this.cP_PacientaField;
            }
            set {
                this.cP_PacientaField = value;
            }
        }
        
        /// <remarks/>
        public string Obsah {
            get {
                return this.obsahField;
            }
            set {
                this.obsahField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Stav")]
        public stav_elektronickeho_receptu[] Stav {
            get {
                return this.stavField;
            }
            set {
                this.stavField = value;
            }
        }
        
        /// <remarks/>
        public bool Vlastni {
            get {
                return this.vlastniField;
            }
            set {
                this.vlastniField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VlastniSpecified {
            get {
                return this.vlastniFieldSpecified;
            }
            set {
                this.vlastniFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool LP {
            get {
                return this.lpField;
            }
            set {
                this.lpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LPSpecified {
            get {
                return this.lpFieldSpecified;
            }
            set {
                this.lpFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string Duvod {
            get {
                return this.duvodField;
            }
            set {
                this.duvodField = value;
            }
        }
    }
}
