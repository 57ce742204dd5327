/*
 * One captioned value shown in a tab; Type says how to display Value, with optional Colspan and
 * Format.
 */
namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Položka záložky dat k zobrazení.
    /// </summary>
    public class ViewDataItem
    {
        public ViewDataLocalizableText Caption { get; set; }

        public object Value { get; set; }

        public ViewDataValueType Type { get; set; }

        public int? Colspan { get; set; }

        public string Format { get; set; }
    }
}
