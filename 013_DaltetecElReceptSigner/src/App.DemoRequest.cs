/*
 * Builds a sample prescription with three kinds of medicine and a two-tab set of signing-window
 * data, then packs both into a RequestData. It runs the request through a SignatureManager:
 * GenerateEncryptingKey first, whose key and salt are shown, then PodepsatRecept, whose signature
 * and certificate are shown when one comes back. Every step sits in one try, so any failure, from
 * building the data to signing, ends in a single error box instead of escaping the click handler.
 */
using System;
using System.Windows;
using Selvadex.Core.Utils;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Signer.Business;

namespace Daltetec.ElRecept.Signer
{
	public partial class App : Application
	{
		private void MenuItemDemoRequest_OnClick(object sender, RoutedEventArgs e)
		{
			try
			{
				Predpis predpis = new Predpis();
				// DateTime.Today has a zero time of day, so the validity end is midnight fourteen
				// days later; for example, a prescription issued on day 1 is valid until day 15.
				predpis.DatumVystaveni = System.DateTime.Today;
				predpis.PlatnostDo = System.DateTime.Today.AddDays(14.0);
				predpis.StavReceptu = StavReceptuEnum.PREDEPSANY;
				predpis.PoznamkaProPacienta = "Velice ldouooooouhá poznámka pro pacienta která popisuje každý jeho krok od vstání z postele do konce jeho bídného života";
				// Each nested object (Lekar, Poskytovatel, Pacient) is created before its members
				// are set; setting a member first would throw NullReferenceException.
				predpis.Lekar = new Lekar();
				predpis.Lekar.Jmeno = "Zdeno";
				predpis.Lekar.Prijmeni = "Hřibec";
				// The specialty record is built from a literal code and name, not looked up in the
				// code-list cache.
				predpis.Lekar.Odbornost = new Odbornost("F133", "Ranhojič");
				predpis.Lekar.Oddeleni = "ODD203";
				predpis.Lekar.Poskytovatel = new Subjekt
				{
					KodPracoviste = "0000999",
					ICPracoviste = "1122333",
					ICZarizeni = "445555"
				};
				predpis.Lekar.Telefon = "600000001";
				// The recommending doctor is an empty Lekar whose only set value is ZadatData =
				// false.
				predpis.DoporucujiciLekar = new Lekar();
				predpis.DoporucujiciLekar.ZadatData = false;
				predpis.Pacient = new Pacient();
				predpis.Pacient.Jmeno = "Jan";
				predpis.Pacient.Prijmeni = "Malý";
				ViewData data = new ViewData();
				ViewDataTab tab = new ViewDataTab();
				// The item without Lang is the fallback text: LocalizedText picks English only
				// under an en UI culture and the Czech text otherwise.
				tab.Title = new ViewDataLocalizableText
				{
					Texts = new ViewDataLocalizableTextItem[2]
					{
						new ViewDataLocalizableTextItem
						{
							Text = "Data obecná"
						},
						new ViewDataLocalizableTextItem
						{
							Text = "Generic data",
							Lang = "en"
						}
					}
				};
				// tab2 keeps the first tab while the variable tab is reused for the second. From
				// here on, tab2 is the general tab and item, below, is the attachments tab.
				ViewDataTab tab2 = tab;
				ViewDataTab tab3 = new ViewDataTab();
				tab = tab3;
				tab3.Title = new ViewDataLocalizableText
				{
					Texts = new ViewDataLocalizableTextItem[2]
					{
						new ViewDataLocalizableTextItem
						{
							Text = "Přílohy"
						},
						new ViewDataLocalizableTextItem
						{
							Text = "Attachments",
							Lang = "en"
						}
					}
				};
				ViewDataTab item = tab;
				// Array order is tab order: the general tab comes before the attachments tab.
				data.Tabs = new ViewDataTab[2] { tab2, item };
				data.Description = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Zde bude popis operace podepsání.", null), new ViewDataLocalizableTextItem("Here will be a description for signing operation.", "en"));
				// Size 21 matches the indexes 0 to 20 filled below; a smaller array would throw
				// IndexOutOfRangeException at the first index past its end.
				tab2.Items = new ViewDataItem[21]
				{
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem(),
					new ViewDataItem()
				};
				// Items 0 to 6 form a block of seven that items 7 to 13 and 14 to 20 repeat: name,
				// surname, birth date, arrival time, weight, height and address.
				tab2.Items[0].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Jméno", null), new ViewDataLocalizableTextItem("First name", "en"));
				tab2.Items[0].Value = "Jan";
				tab2.Items[0].Type = ViewDataValueType.TextBox;
				tab2.Items[1].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Příjmení", null), new ViewDataLocalizableTextItem("Surname", "en"));
				tab2.Items[1].Value = "Testovací";
				tab2.Items[1].Type = ViewDataValueType.TextBox;
				tab2.Items[2].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Datum narození", null), new ViewDataLocalizableTextItem("Birth date", "en"));
				// Date and time values are stored as strings in the sortable s pattern,
				// yyyy-MM-ddTHH:mm:ss, not as DateTime; Type alone marks them as Date or Time.
				tab2.Items[2].Value = new System.DateTime(1980, 4, 15).ToString("s");
				tab2.Items[2].Type = ViewDataValueType.Date;
				tab2.Items[3].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Čas příchodu", null), new ViewDataLocalizableTextItem("Arrival time", "en"));
				// Now is read when the click runs, so each click shows a different arrival time.
				tab2.Items[3].Value = System.DateTime.Now.ToString("s");
				tab2.Items[3].Type = ViewDataValueType.Time;
				tab2.Items[4].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Hmotnost", null), new ViewDataLocalizableTextItem("Weight", "en"));
				// 70.6 boxes as a double and 172 below boxes as an int, so Number items carry
				// different CLR types in Value.
				tab2.Items[4].Value = 70.6;
				tab2.Items[4].Type = ViewDataValueType.Number;
				tab2.Items[5].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Výška", null), new ViewDataLocalizableTextItem("Height", "en"));
				tab2.Items[5].Value = 172;
				tab2.Items[5].Type = ViewDataValueType.Number;
				tab2.Items[6].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Adresa", null), new ViewDataLocalizableTextItem("Address", "en"));
				tab2.Items[6].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
				tab2.Items[6].Type = ViewDataValueType.TextBox;
				// Only the address items set Colspan, to 2; all other items leave it null.
				tab2.Items[6].Colspan = 2;
				tab2.Items[7].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Jméno", null), new ViewDataLocalizableTextItem("First name", "en"));
				tab2.Items[7].Value = "Jan";
				tab2.Items[7].Type = ViewDataValueType.TextBox;
				tab2.Items[8].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Příjmení", null), new ViewDataLocalizableTextItem("Surname", "en"));
				tab2.Items[8].Value = "Testovací";
				tab2.Items[8].Type = ViewDataValueType.TextBox;
				tab2.Items[9].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Datum narození", null), new ViewDataLocalizableTextItem("Birth date", "en"));
				tab2.Items[9].Value = new System.DateTime(1980, 4, 15).ToString("s");
				tab2.Items[9].Type = ViewDataValueType.Date;
				tab2.Items[10].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Čas příchodu", null), new ViewDataLocalizableTextItem("Arrival time", "en"));
				tab2.Items[10].Value = System.DateTime.Now.ToString("s");
				tab2.Items[10].Type = ViewDataValueType.Time;
				tab2.Items[11].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Hmotnost", null), new ViewDataLocalizableTextItem("Weight", "en"));
				tab2.Items[11].Value = 70.6;
				tab2.Items[11].Type = ViewDataValueType.Number;
				// Item 11 is the only one with a Format; its {0} is a composite-format
				// placeholder.
				tab2.Items[11].Format = "BMI: {0}";
				tab2.Items[12].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Výška", null), new ViewDataLocalizableTextItem("Height", "en"));
				tab2.Items[12].Value = 172;
				tab2.Items[12].Type = ViewDataValueType.Number;
				tab2.Items[13].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Adresa", null), new ViewDataLocalizableTextItem("Address", "en"));
				tab2.Items[13].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
				tab2.Items[13].Type = ViewDataValueType.TextBox;
				tab2.Items[13].Colspan = 2;
				tab2.Items[14].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Jméno", null), new ViewDataLocalizableTextItem("First name", "en"));
				tab2.Items[14].Value = "Jan";
				tab2.Items[14].Type = ViewDataValueType.TextBox;
				tab2.Items[15].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Příjmení", null), new ViewDataLocalizableTextItem("Surname", "en"));
				tab2.Items[15].Value = "Testovací";
				tab2.Items[15].Type = ViewDataValueType.TextBox;
				tab2.Items[16].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Datum narození", null), new ViewDataLocalizableTextItem("Birth date", "en"));
				tab2.Items[16].Value = new System.DateTime(1980, 4, 15).ToString("s");
				tab2.Items[16].Type = ViewDataValueType.Date;
				tab2.Items[17].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Čas příchodu", null), new ViewDataLocalizableTextItem("Arrival time", "en"));
				tab2.Items[17].Value = System.DateTime.Now.ToString("s");
				tab2.Items[17].Type = ViewDataValueType.Time;
				tab2.Items[18].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Hmotnost", null), new ViewDataLocalizableTextItem("Weight", "en"));
				tab2.Items[18].Value = 70.6;
				tab2.Items[18].Type = ViewDataValueType.Number;
				tab2.Items[19].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Výška", null), new ViewDataLocalizableTextItem("Height", "en"));
				tab2.Items[19].Value = 172;
				tab2.Items[19].Type = ViewDataValueType.Number;
				tab2.Items[20].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Adresa", null), new ViewDataLocalizableTextItem("Address", "en"));
				tab2.Items[20].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
				tab2.Items[20].Type = ViewDataValueType.TextBox;
				tab2.Items[20].Colspan = 2;
				// The attachments tab holds two text items, a file name and an application.
				item.Items = new ViewDataItem[2]
				{
					new ViewDataItem(),
					new ViewDataItem()
				};
				item.Items[0].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Název souboru", null), new ViewDataLocalizableTextItem("File name", "en"));
				item.Items[0].Value = "skolka.xls";
				item.Items[0].Type = ViewDataValueType.TextBox;
				item.Items[1].Caption = new ViewDataLocalizableText(new ViewDataLocalizableTextItem("Aplikace", null), new ViewDataLocalizableTextItem("Application", "en"));
				item.Items[1].Value = "MS Excel";
				item.Items[1].Type = ViewDataValueType.TextBox;
				// Medicines are added in the order of their Poradi values, 1, 2 and 3. This first
				// one gives its codes and texts as literal strings, and quantities use decimal
				// literals such as 1.1m.
				predpis.LecivePripravky.Add(new HromadnyLecivyPripravek
				{
					ATC = "atc122",
					Baleni = "krab.",
					CestaPodani = "ústy",
					Forma = "frm 1",
					KodSellanor = "122",
					Nazev = "ADRENALIN AXdd",
					Diagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"),
					PridruzenaDiagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"),
					Mnozstvi = 1.1m,
					Navod = "otevřít ústa, ještě něco dalšího a hlavně mooooc dlouhýho, co tam máte dál. Tak ještě polknout, protřít krabičku a protřepat oči",
					Poradi = 1,
					Sila = "sila3",
					Symboly = new SymbolPredpisu[1] { SymbolPredpisu.schvaleno_reviznim_lekarem },
					TypUhrady = TypUhrady.ZAKLADNI
				});
				// Slozky is filled by a collection initializer without new, which calls Add on the
				// collection the constructor left there, so it must be non-null after
				// construction.
				predpis.LecivePripravky.Add(new IndividualniLecivyPripravek
				{
					Nazev = "YAZ 0,02 MG/3 MG POTAHOVANÉ TABLETY (3X28)",
					Mnozstvi = 1m,
					TypUhrady = TypUhrady.ZAKLADNI,
					Navod = "Otevřít křabičku a sežrat tabletu",
					Diagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"),
					PridruzenaDiagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"),
					Symboly = new SymbolPredpisu[0],
					Url = "http://www.olecich.cz/modules/medication/detail.php?kod=0127548",
					Poradi = 2,
					Slozky = 
					{
						new IndividualniLecivyPripravekSlozkaHVLP
						{
							Mnozstvi = 1.2m,
							Nazev = "naurium umbrum",
							ATC = "kaka",
							Jednotka = JednotkaPripravku.g
						}
					}
				});
				// This item sets two symbols and no PridruzenaDiagnoza, unlike the other two.
				predpis.LecivePripravky.Add(new INNLecivyPripravek
				{
					KodSellanor = "0129842",
					Nazev = "YAZ 0,02 MG/3 MG POTAHOVANÉ TABLETY (3X28) YAZ 0,02 MG/3 MG POTAHOVANÉ TABLETY (3X28)",
					Mnozstvi = 1m,
					Poradi = 3,
					TypUhrady = TypUhrady.ZAKLADNI,
					Navod = "Otevřít křabičku a sežrat tabletu",
					Diagnoza = new Diagnoza("J040", "Akutní zánět hrtanu"),
					Symboly = new SymbolPredpisu[2]
					{
						SymbolPredpisu.schvaleno_reviznim_lekarem,
						SymbolPredpisu.nezamenovat
					},
					Url = "http://www.olecich.cz/modules/medication/detail.php?kod=0127548"
				});
				// Prescription and ViewData are each serialized to bytes and then Base64-encoded;
				// Digest encodes four fixed bytes, which gives eight Base64 characters.
				RequestData requestData = new RequestData();
				requestData.DataGuid = "xxyyzz";
				requestData.FirstName = "Karel";
				requestData.Surname = "Vzorový";
				requestData.Digest = Convert.ToBase64String(new byte[4] { 1, 2, 3, 4 });
				requestData.Prescription = Convert.ToBase64String(this.SerializePrescription(predpis));
				requestData.ViewData = Convert.ToBase64String(this.SerializeViewData(data));
				// Json is a fixed literal and is not derived from predpis or data.
				requestData.Json = "{root: { prvni:ano, druhy:ne } }";
				// requestData2 refers to the same object, so both calls below see one request.
				RequestData requestData2 = requestData;
				// Both calls use the same manager and the same request; the key is generated and
				// shown before signing starts.
				SignatureManager signatureManager = new SignatureManager(null);
				KeyData keyData = signatureManager.GenerateEncryptingKey(requestData2);
				// Two NewLines leave a blank line between key and salt in the box.
				MessageBox.Show(keyData.key + Environment.NewLine + Environment.NewLine + keyData.salt);
				ResponseData responseData = signatureManager.PodepsatRecept(requestData2);
				// A null or empty signature shows no box at all, and no error either.
				if (!string.IsNullOrEmpty(responseData.signature))
				{
					MessageBox.Show("Signature:" + Environment.NewLine + responseData.signature + Environment.NewLine + "Certificate:" + Environment.NewLine + responseData.certificate);
				}
			}
			catch (Exception ex)
			{
				// The full exception message goes into a box captioned Chyba with the Hand icon,
				// after which the handler returns normally.
				MessageBox.Show(ExceptionUtils.GetCompleteExceptionMessage(ex), "Chyba", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}
	}
}
