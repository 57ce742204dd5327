namespace Selvadex.Core.Security
{
  #region Usings
  using System;

  #endregion

	/// <summary>
	/// Represents a permission class that can be applied in a block of using statement
	/// </summary>
	public interface IScopedPermission : IPermission, IDisposable
	{
		/// <summary>
		/// Occurrs when using statement is entered
		/// </summary>
		void OnEnter();
	}
}
