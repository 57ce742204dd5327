/*
 * Total row of the per-patient report: it keeps every PrehledZaPacienta column and supplies its
 * label through ISummaryRow.
 */
namespace Daltetec.ElRecept.Model.Prehledy
{
    public class PrehledZaPacientaSumarniRadek : PrehledZaPacienta,ISummaryRow
    {
        public string SummaryLabel
        {
            get { return Daltetec.ElRecept.Resources.Policie.Prehledy.GUI_PREHLED_PACIENT_CELKEM; }
        }
    }
}
