namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Záložka dat k zobrazení.
    /// </summary>
    public class ViewDataTab
    {
        public ViewDataLocalizableText Title { get; set; }

        public ViewDataItem[] Items { get; set; }
    }
}
