/*
 * Builds the list of workplaces offered for selection from values in the current request's
 * headers. If the X-Cert-Issuer-OU header has a value, only that one workplace is loaded.
 * Otherwise the workplace ids for the X-Cert-Issuer-O value are listed and each is loaded in
 * parallel into a shared concurrent bag. Any failed load is traced and skipped, so errors give a
 * shorter or empty list instead of an exception. The workplaces are sorted by code and turned into
 * items whose value is the workplace id and whose text is "code - name".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Caching;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.Wsc;
using static Daltetec.ElRecept.Model.Wsc.Wsc;

namespace Daltetec.ElRecept.Model.ListItemsLoaders
{
	public class PracovisteSubjektuListItemsLoader : IListItemsLoader
	{
		private readonly ILekarWsc lekarWsc;

		/// <summary>
		/// The public constructor uses the factory's LekarWsc; the protected one lets a subclass
		/// pass its own service.
		/// </summary>
		public PracovisteSubjektuListItemsLoader() : this(WscFactory.LekarWsc)
		{
		}

		[Assert]
		protected PracovisteSubjektuListItemsLoader(ILekarWsc lekarWsc)
		{
			this.lekarWsc = lekarWsc;
			// An empty string stands for "no selection": FormatValue shows null as "", and
			// ParseValue turns a posted "" back into null.
			this.NullValue = "";
			this.NullText = "";
		}

		public bool CreateItemsOnBuild
		{
			get
			{
				return true;
			}
		}

		public bool CreateItemsOnRefresh
		{
			get
			{
				return false;
			}
		}

		public object NullValue { get; }

		public string NullText { get; }

		public bool ActionOnSelection { get; set; }
		
		public static ICache CreatePracovisteCache()
		{
			// Passes NoAbsoluteExpiration and a 30-minute span to the web cache storage.
			return new Cache(new WebCacheStorage(System.Web.Caching.Cache.NoAbsoluteExpiration, new TimeSpan(0, 30, 0)));
		}

		[Log]
		public IList<ListItem> LoadItems(MemberUIMetadata memberUIMetadata)
		{
			var subjektPracovisteId = GetSubjektPracovisteId();
			var subjektId = GetSubjektId();

			// A concurrent bag is needed because the parallel branch adds results from several
			// threads at once.
			var result = new ConcurrentBag<Subjekt>();

			var ctx = HttpContext.Current;

			if (!string.IsNullOrEmpty(subjektPracovisteId))
			{
				using (var cache = CreatePracovisteCache())
				{
					try
					{
						result.Add(lekarWsc.NacistDataPracoviste(subjektPracovisteId));
					}
					catch (Exception ex)
					{
						System.Diagnostics.Trace.TraceError("NacistDataPracoviste({0}) failed: {1}", subjektPracovisteId, ex);
					}
				}
			}
			else
			{
				try
				{
					// If listing the ids throws, the outer catch traces it and the result stays
					// empty. A failure for a single id is caught inside the loop, so the other ids
					// still load.
					Parallel.ForEach(lekarWsc.NacistSeznamPracovist(subjektId), (idPrac) =>
					{
						try
						{
							HttpContext.Current = ctx;

							using(CreatePracovisteCache())
								result.Add(lekarWsc.NacistDataPracoviste(idPrac));
						}
						catch (Exception ex)
						{
							System.Diagnostics.Trace.TraceError("NacistDataPracoviste({0}) failed: {1}", idPrac, ex);
						}
					});
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.TraceError("NacistSeznamPracovist({0}) failed: {1}", subjektId, ex);
				}
			}

			// For example, a workplace with code "01" and name "Ambulance" becomes an item with
			// text "01 - Ambulance" and its IdPracoviste as the value.
			return result.OrderBy(s => s.KodPracoviste).Select(s => new ListItem(s.IdPracoviste, s.KodPracoviste + " - " + s.Nazev)).ToList();
		}

		public System.Collections.IEnumerable LoadObjects(MemberUIMetadata memberUIMetadata)
		{
			return LoadItems(memberUIMetadata);
		}

		public object FormatValue(MemberUIMetadata memberUIMetadata, object value)
		{
			return value ?? NullValue;
		}

		public object ParseValue(MemberUIMetadata memberUIMetadata, object value)
		{
			return Equals(value, NullValue) ? null : value;
		}

		protected virtual string GetSubjektDn()
		{
			return HttpContext.Current.Request.Headers["X-Subject-DN"];
		}

		/// <summary>
		/// These getters are virtual so a subclass can supply the ids without reading HTTP headers.
		/// </summary>
		protected virtual string GetSubjektPracovisteId()
		{
			return HttpContext.Current.Request.Headers["X-Cert-Issuer-OU"];
		}

		protected virtual string GetSubjektId()
		{
			return HttpContext.Current.Request.Headers["X-Cert-Issuer-O"];
		}
	}
}
