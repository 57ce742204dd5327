namespace Selvadex.Core.Validation
{
	/// <summary>
	/// Важность ошибки.
	/// </summary>
	public enum Severity
	{
		/// <summary>
		/// Предупреждение
		/// </summary>
		Warning,

		/// <summary>
		/// Ошибка
		/// </summary>
		Error,

		/// <summary>
		/// Критическая ошибка
		/// </summary>
		Critical
	}
}
