namespace Daltetec.ElRecept.Model.Security
{
    /// <summary>
    /// Delegate definuje metodu pomocí niž je získáván aktuální uživatel v daném prostředí aplikace.
    /// </summary>
    /// <returns>Aktuální uživatel.</returns>
    public delegate Uzivatel GetCurrentUserHandler();
}
