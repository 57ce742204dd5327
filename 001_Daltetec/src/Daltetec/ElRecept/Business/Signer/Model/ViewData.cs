namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Data k zobrazení v okně s požadavkem na podpis.
    /// </summary>
    public class ViewData
    {
        public ViewDataLocalizableText Description { get; set; }

        public ViewDataTab[] Tabs { get; set; }
    }
}
