namespace Selvadex.Core.Strings
{
  #region Usings
  using System;
  #endregion

  /// <summary>
  /// Represents general interface that a texta parser should implement
  /// </summary>
  public interface ISimpleParser
  {
    #region Interface

    /// <summary>
    /// Parses a string and returns an object built from it
    /// </summary>
    /// <param name="s">String</param>
    /// <returns>Object</returns>
    object Parse(String s);

    /// <summary>
    /// Parses a string into an object with a given format provider
    /// </summary>
    /// <param name="s">String</param>
    /// <param name="formatProvider">IFormatProvider instance</param>
    /// <returns>Object</returns>
    object Parse(String s, IFormatProvider formatProvider);

    #endregion
  }
}
