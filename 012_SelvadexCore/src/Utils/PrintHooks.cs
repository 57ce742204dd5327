namespace Selvadex.Core.Utils
{
  /// <summary>
  /// Represents a method that prints an object to a string
  /// </summary>
  /// <param name="o">Object</param>
  /// <returns>String result</returns>
  public delegate string ObjectPrintHandler(object o);
}
