namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Text v jednom jazyce; bez jazyka je výchozí.
    /// </summary>
    public class ViewDataLocalizableTextItem
    {
        public ViewDataLocalizableTextItem()
        {
        }

        public ViewDataLocalizableTextItem(string text, string lang)
        {
            Text = text;
            Lang = lang;
        }

        public string Text { get; set; }

        public string Lang { get; set; }
    }
}
