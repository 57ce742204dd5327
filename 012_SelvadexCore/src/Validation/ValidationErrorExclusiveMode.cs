namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Режим исключительности ошибки
    /// </summary>
    public enum ValidationErrorExclusiveMode
    {
        /// <summary>
        /// Ошибка не влияеет на другие
        /// </summary>
        NotExclusive = 0,

        /// <summary>
        /// Ошибка полностью заменяет другие
        /// </summary>
        Exclusive = 1,

        /// <summary>
        /// Ошибка заменяет другие ошибки
        /// </summary>
        ExclusiveError = 2,

        /// <summary>
        /// Ошибка заменяет другие предупреждения
        /// </summary>
        ExclusiveWarning = 3
    }
}
