namespace Daltetec.ElRecept.Model
{
    /// <summary>
    /// Definuje prostredi ve kterem aplikace bezi
    /// </summary>
    public enum EnvironmentEnum
    {
        /// <summary>
        /// Produkce.
        /// </summary>
        Production,
        
        /// <summary>
        /// Testovaci.
        /// </summary>
        Testing,

        /// <summary>
        /// Vyvojove.
        /// </summary>
        Development
    }
}
