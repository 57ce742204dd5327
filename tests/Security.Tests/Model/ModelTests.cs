/*
 * Tests of the prescription model. A prescription with three kinds of drug items must survive a
 * BinaryFormatter round trip. Captions of the prescription, its referenced entities and its enums
 * must come from resources. Permission classes must grant or refuse by the role of the user that
 * the current-user handler returns. Code-list converters and loaders must read diagnoses through
 * an in-memory cache provider. PermissionTests and CodeListTests each replace a static hook and
 * put it back or clear it in Dispose, which xUnit calls after every test on a fresh class
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using Daltetec.ElRecept.Model.Caching;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.EI;
using Daltetec.ElRecept.Model.ListItemsLoaders;
using Daltetec.ElRecept.Model.Poznamky;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Security.Permissions;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.Wsc.eHealth;
using Selvadex.Core.Security;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.Formatting;
using Xunit;
using LecivyPripravek = Daltetec.ElRecept.Model.Recepty.LecivyPripravek;

namespace Security.Tests.Model
{
    /// <summary>
    /// Each test here builds its own model objects or metadata and touches no static hook.
    /// </summary>
    public class PredpisTests
    {
        [Fact]
        public void Predpis_with_drug_items_survives_the_signers_binary_round_trip()
        {
            // Only Symboly is set to the acute-care symbol, yet Akutni is asserted true on the
            // copy, so the test also covers that flag after deserialization. The patient and
            // doctor carry nested code-list objects, so references travel through the round trip
            // and not just strings.
            var predpis = new Predpis
            {
                IDDokladu = "ABC123",
                StavReceptu = StavReceptuEnum.PREDEPSANY,
                Symboly = new[] { SymbolPredpisu.akutni_pece },
                Pacient = new Pacient { Jmeno = "Jan", Prijmeni = "Novák", ZdravotniPojistovna = new ZdravotniPojistovna("111", "VZP") },
                Lekar = new Lekar { Jmeno = "Eva", Prijmeni = "Malá", Odbornost = new Odbornost("001", "Praktický lékař"), Poskytovatel = new Subjekt("Ordinace") }
            };
            // Three different item subclasses with Poradi 1 to 3. The copy must keep each runtime
            // type and the list order.
            predpis.LecivePripravky.Add(new HromadnyLecivyPripravek { Nazev = "ADRENALIN", Diagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"), TypUhrady = TypUhrady.ZAKLADNI, Poradi = 1 });
            // A compounded item with one component, so the nested Slozky collection and its unit
            // enum must round trip too.
            predpis.LecivePripravky.Add(new IndividualniLecivyPripravek
            {
                Nazev = "Mast",
                Poradi = 2,
                Slozky = { new IndividualniLecivyPripravekSlozkaHVLP { Nazev = "Vaselina", Mnozstvi = 1.2m, Jednotka = JednotkaPripravku.g } }
            });
            predpis.LecivePripravky.Add(new INNLecivyPripravek { Nazev = "INN", Poradi = 3 });

            // Serialize into memory, then rewind to position 0. Without the rewind, Deserialize
            // would start reading at the end of the stream.
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, predpis);
            stream.Position = 0;
            var copy = (Predpis)new BinaryFormatter().Deserialize(stream);

            Assert.Equal("ABC123", copy.IDDokladu);
            Assert.Equal(StavReceptuEnum.PREDEPSANY, copy.StavReceptu);
            Assert.True(copy.Akutni);
            Assert.Equal("VZP", copy.Pacient.ZdravotniPojistovna.Nazev);
            Assert.Equal("001", copy.Lekar.Odbornost.Kod);
            Assert.Equal("Ordinace", copy.Lekar.Poskytovatel.Nazev);
            // Compares the runtime types in order, so items that come back as a base type or
            // reordered fail here.
            Assert.Equal(new[] { typeof(HromadnyLecivyPripravek), typeof(IndividualniLecivyPripravek), typeof(INNLecivyPripravek) }, copy.LecivePripravky.Select(p => p.GetType()));
            Assert.Equal("J040", copy.LecivePripravky[0].Diagnoza.Kod);
            var slozka = ((IndividualniLecivyPripravek)copy.LecivePripravky[1]).Slozky.Single();
            Assert.Equal(JednotkaPripravku.g, slozka.Jednotka);
            // The copy's text joins the item names with ", " in list order: ADRENALIN, Mast, INN.
            Assert.Equal("ADRENALIN, Mast, INN", copy.LecivePripravkyText);
        }

        [Fact]
        public void Captions_of_predpis_its_references_and_enums_come_from_the_model_resources()
        {
            var predpis = EntityUIMetadata.CreateDefault(typeof(Predpis), false);
            // The referenced Pacient and Lekar.Poskytovatel metadata are added under dotted paths.
            // That is how keys such as "Pacient.Jmeno" and "Lekar.Poskytovatel.ICZarizeni" resolve
            // below.
            predpis.AddReferencedEntityMembers("Pacient", EntityUIMetadataProvider.GetDefault<Pacient>());
            predpis.AddReferencedEntityMembers("Lekar.Poskytovatel", EntityUIMetadataProvider.GetDefault<Subjekt>());
            // The "Recept" resource mode picks the caption set that the assertions below expect,
            // including the entity caption.
            predpis.ResourceMode = "Recept";

            Assert.Equal("Lékařský předpis", predpis.Caption);
            Assert.Equal("Stav receptu", predpis.Members["StavReceptu"].Caption);
            Assert.Equal("Doporučující lékař", predpis.Members["DoporucujiciLekar"].Caption);
            Assert.Equal("Jméno", predpis.Members["Pacient.Jmeno"].Caption);
            Assert.Equal("Zdravotní pojišťovna", predpis.Members["Pacient.ZdravotniPojistovna"].Caption);
            Assert.Equal("IČ zařízení", predpis.Members["Lekar.Poskytovatel.ICZarizeni"].Caption);

            // The alias at the top makes this the Recepty drug item, not the code-list type of the
            // same name; its captions are read in "Polozka" mode.
            var lek = EntityUIMetadata.CreateDefault(typeof(LecivyPripravek), false);
            lek.ResourceMode = "Polozka";
            Assert.Equal("Typ úhrady", lek.Members["TypUhrady"].Caption);
            // With a null format, FormatValue returns the enum value's resource caption.
            Assert.Equal("Základní", EnumFormatter.FormatValue(null, TypUhrady.ZAKLADNI));
            Assert.Equal("Žena", EnumFormatter.FormatValue(null, Pohlavi.F));
        }

        [Fact]
        public void Note_roles_and_person_types_show_their_captions()
        {
            // RoleText joins the role captions with ", " in array order.
            Assert.Equal("Lékař, Pacient", new HvlpPoznamka { Role = new[] { PoznamkaRole.Lekar, PoznamkaRole.Pacient } }.RoleText);
            Assert.Equal("Lékárník", EnumFormatter.FormatValue(null, TypOsoby.Lekarnik));
        }

        [Fact]
        public void Prescription_state_list_shows_captions_and_leaves_out_workflow_states()
        {
            var member = EntityUIMetadata.CreateDefault(typeof(Predpis), false).Members["StavReceptu"];

            // The state member's own list loader builds the items, so this checks the captions it
            // offers and the workflow states it leaves out: KE_SCHVALENI, ZAMITNUTY and UZAVRENY.
            var items = member.ListItemsLoader.LoadItems(member);

            Assert.Contains(items, i => Equals(i.Value, StavReceptuEnum.PREDEPSANY) && i.Text == "Předepsaný");
            Assert.DoesNotContain(items, i => i.Value is StavReceptuEnum s && (s == StavReceptuEnum.KE_SCHVALENI || s == StavReceptuEnum.ZAMITNUTY || s == StavReceptuEnum.UZAVRENY));
        }

        /// <summary>
        /// Lengths 1, 2 and 3 give base64 with two, one and no '=' padding characters, so each
        /// padding case is covered.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 1 })]
        [InlineData(new byte[] { 1, 2 })]
        [InlineData(new byte[] { 1, 2, 3 })]
        public void Media_data_url_carries_the_base64_data_unchanged(byte[] data)
        {
            // The data URL is "data:image/" plus the extension, then ";base64," and the base64 of
            // the bytes.
            var url = new MediaField("foto", null, "png", "foto.png", data, InputFieldScope.Pacient).GetDataUrl();

            Assert.Equal("data:image/png;base64," + Convert.ToBase64String(data), url);
            // Decoding everything after the first comma must give back exactly the original bytes.
            Assert.Equal(data, Convert.FromBase64String(url.Substring(url.IndexOf(',') + 1)));
        }
    }

    /// <summary>
    /// Each test points the static CurrentUserHandler at one fixed user. The field initializer
    /// saves the handler that was in place when the instance was built, and Dispose puts it back.
    /// </summary>
    public class PermissionTests : IDisposable
    {
        /// <summary>
        /// Runs before any test code, so it captures the handler before the test replaces it.
        /// </summary>
        private readonly GetCurrentUserHandler savedHandler = Uzivatel.CurrentUserHandler;

        public void Dispose()
        {
            Uzivatel.CurrentUserHandler = savedHandler;
        }

        /// <summary>
        /// Each row is a user, a permission type and whether it should be granted. Every permission
        /// has a granted and a refused row. A null user means nobody is logged in: LekarPermission
        /// refuses it and AnonymousOnlyPermission grants only it. A ministry user with the
        /// Statistiky role passes PrehledyPermission but not ZobrazeniPristupuPermission, which an
        /// administrator passes.
        /// </summary>
        public static IEnumerable<object[]> Cases()
        {
            var ministrStatistiky = new UzivatelMinisterstvo { Roles = new[] { MinisterskaRole.Statistiky } };
            yield return new object[] { new UzivatelLekar(), typeof(LekarPermission), true };
            yield return new object[] { new UzivatelPacient(), typeof(LekarPermission), false };
            yield return new object[] { null, typeof(LekarPermission), false };
            yield return new object[] { new UzivatelPacient(), typeof(PacientPermission), true };
            yield return new object[] { new UzivatelMinisterstvo(), typeof(MinisterstvoPermission), true };
            yield return new object[] { new UzivatelLekar(), typeof(MinisterstvoPermission), false };
            yield return new object[] { new UzivatelAdministrator(), typeof(AdministratorPermission), true };
            yield return new object[] { new UzivatelMinisterstvo(), typeof(AdministratorPermission), false };
            yield return new object[] { ministrStatistiky, typeof(PrehledyPermission), true };
            yield return new object[] { new UzivatelMinisterstvo(), typeof(PrehledyPermission), false };
            yield return new object[] { new UzivatelAdministrator(), typeof(ZobrazeniPristupuPermission), true };
            yield return new object[] { ministrStatistiky, typeof(ZobrazeniPristupuPermission), false };
            yield return new object[] { null, typeof(AnonymousOnlyPermission), true };
            yield return new object[] { new UzivatelLekar(), typeof(AnonymousOnlyPermission), false };
        }

        [Theory]
        [MemberData(nameof(Cases))]
        public void Permission_follows_the_role_of_the_current_user(Uzivatel user, Type permissionType, bool granted)
        {
            // The lambda captures the row's user, so every check in this test sees that user.
            Uzivatel.CurrentUserHandler = () => user;
            // Each permission type needs a public parameterless constructor for Activator to build
            // it.
            var permission = (Permission)Activator.CreateInstance(permissionType);

            // IsGranted and Demand must agree. Demand returns normally when the permission is
            // granted and otherwise throws a SecurityException carrying the account resource's
            // access-denied text.
            Assert.Equal(granted, permission.IsGranted());
            if (granted)
            {
                permission.Demand();
            }
            else
            {
                var ex = Assert.Throws<SecurityException>(() => permission.Demand());
                Assert.Equal(Daltetec.ElRecept.Resources.Account.Account.EXC_ACCESS_DENIED, ex.Message);
                // Confirms the resource text is not empty, so the equality above is not just
                // comparing two empty strings.
                Assert.False(string.IsNullOrEmpty(ex.Message));
            }
        }
    }

    /// <summary>
    /// Installs an in-memory code-list provider through the static CacheProviders hook before each
    /// test and clears it in Dispose.
    /// </summary>
    public class CodeListTests : IDisposable
    {
        /// <summary>
        /// Holds fixed diagnosis and drug records keyed by code-list type. Asking for a type it
        /// does not hold throws KeyNotFoundException from the dictionary indexer.
        /// </summary>
        private class Provider : ICiselnikyCacheProvider
        {
            public readonly Dictionary<Type, Ciselnik[]> Data = new Dictionary<Type, Ciselnik[]>
            {
                { typeof(Diagnoza), new Ciselnik[] { new Diagnoza("J040", "Akutní zánět hrtanu"), new Diagnoza("K291", "Gastritida") } },
                { typeof(Daltetec.ElRecept.Model.Ciselniky.LecivyPripravek), new Ciselnik[] { new Daltetec.ElRecept.Model.Ciselniky.LecivyPripravek("0001", "Konopí", null, null, null, null, null, true, false, "KON") } },
            };

            public IList<Ciselnik> LoadAll(Type ciselnikType) => Data[ciselnikType];

            /// <summary>
            /// Keeps records whose code starts with the value or whose name contains it. For
            /// example, "J0" matches only J040, since K291 neither starts with it nor has it in
            /// "Gastritida".
            /// </summary>
            public IList<Ciselnik> Lookup(Type ciselnikType, string value) => Data[ciselnikType].Where(c => c.Kod.StartsWith(value) || c.Nazev.Contains(value)).ToList();

            /// <summary>
            /// Both Ensure methods do nothing, because Data is filled when the provider is built.
            /// </summary>
            public void Ensure(Type ciselnikType, string version = null, System.Web.HttpContextBase httpContext = null) { }

            public void EnsureAll(System.Web.HttpContextBase httpContext = null) { }
        }

        public CodeListTests()
        {
            CacheProviders.CiselnikyCacheProvider = new Provider();
        }

        public void Dispose()
        {
            CacheProviders.CiselnikyCacheProvider = null;
        }

        [Fact]
        public void Diagnosis_converter_maps_code_and_record_through_the_provider()
        {
            // The converter comes from TypeDescriptor, so it is the TypeConverter declared on the
            // PridruzenaDiagnoza property.
            var converter = TypeDescriptor.GetProperties(typeof(HromadnyLecivyPripravek))["PridruzenaDiagnoza"].Converter;

            // Turns the code into the provider's full record, which is why the name Gastritida
            // comes back.
            var diagnoza = (Diagnoza)converter.ConvertFrom("K291");

            Assert.Equal("Gastritida", diagnoza.Nazev);
            // Converting to string keeps only the code; the name "x" is dropped.
            Assert.Equal("J040", converter.ConvertTo(new Diagnoza("J040", "x"), typeof(string)));
            // An empty string gives null rather than a provider lookup.
            Assert.Null(converter.ConvertFrom(""));
        }

        [Fact]
        public void Diagnosis_loader_lists_offers_and_parses_records_of_the_provider()
        {
            var member = EntityUIMetadata.CreateDefault(typeof(HromadnyLecivyPripravek), false).Members["Diagnoza"];
            // The cast throws InvalidCastException if the Diagnoza member's metadata names a
            // different loader.
            var loader = (DiagnozaListItemsLoader)member.ListItemsLoader;

            var items = loader.LoadItems(member);

            // A "-" empty entry comes first, then each provider record as "code / name" in
            // provider order.
            Assert.Equal(new[] { "-", "J040 / Akutní zánět hrtanu", "K291 / Gastritida" }, items.Select(i => i.Text));
            Assert.Equal("K291", loader.FormatValue(member, new Diagnoza("K291", "Gastritida")));
            Assert.Equal("Gastritida", ((Diagnoza)loader.ParseValue(member, "K291")).Nazev);
            Assert.Null(loader.ParseValue(member, ""));
            // LoadObjects with "J0" goes through the provider's Lookup, which returns only J040
            // (see the example above).
            Assert.Single(loader.LoadObjects("J0", member, null).Cast<object>());
        }

        [Fact]
        public void Compound_is_cannabis_by_its_raw_material_or_by_the_code_list_drug()
        {
            // Each component counts as cannabis either through a code equal to the provider's drug
            // record "0001" or through a raw material built with the extra "KON" argument. The S2
            // material built without that argument does not count.
            Assert.True(new IndividualniLecivyPripravekSlozka { KodSellanor = "0001" }.JeKonopi);
            Assert.True(new IndividualniLecivyPripravekSlozka { Surovina = new Surovina("S1", "Konopí", "KON") }.JeKonopi);
            Assert.False(new IndividualniLecivyPripravekSlozka { Surovina = new Surovina("S2", "Vaselina") }.JeKonopi);
        }
    }
}
