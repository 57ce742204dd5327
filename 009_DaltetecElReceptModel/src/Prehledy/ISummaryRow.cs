namespace Daltetec.ElRecept.Model.Prehledy
{
    /// <summary>
    /// Interface für Zeilen im Summarybereich.
    /// </summary>
    public interface ISummaryRow
    {
        /// <summary>
        /// Gets SummaryLabel.
        /// </summary>
        string SummaryLabel { get; }
    }
}
