using System;

namespace Daltetec.ElRecept.Model.Ciselniky
{
    /// <summary>
    /// Zdravotní pojišťovna
    /// </summary>
    [Serializable]
    public class ZdravotniPojistovna : Ciselnik
    {
        /// <summary>
        /// Kód nepojištěnce.
        /// </summary>
        public const string NEPOJISTEN_KOD = "XX";

        /// <summary>
        /// Initializes a new instance of the <see cref="ZdravotniPojistovna"/> class.
        /// Pro účely JsonSerializeru.
        /// </summary>
        public ZdravotniPojistovna() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ZdravotniPojistovna"/> class.
        /// </summary>
        /// <param name="kod">Kód zdravotní pojišťovny.</param>
        /// <param name="nazev">Název zdravotní pojišťovny.</param>
        public ZdravotniPojistovna(string kod, string nazev) : base(kod, nazev) { }
    }
}
