namespace Daltetec.ElRecept.Business.Signer.Model
{
    /// <summary>
    /// Typ hodnoty položky dat k zobrazení.
    /// </summary>
    public enum ViewDataValueType
    {
        TextBox,
        Date,
        Time,
        Number
    }
}
