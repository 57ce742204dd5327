namespace Selvadex.Core.Model
{
  #region Usings
  using System;
  #endregion

  /// <summary>
  /// Represents service that is able to provide a caption of type or instance members
  /// </summary>
  public interface ICaptionProvider
  {
    #region Interface

    /// <summary>
    /// Gets the caption of a type member
    /// </summary>
    /// <param name="entityType">Type that declares member</param>
    /// <param name="memberPath">Member path</param>
    /// <returns>Caption</returns>
    string GetCaption(Type entityType, string memberPath);

    #endregion
  }


  /// <summary>
  /// Represents service that is able to provide a caption of type or instance members
  /// </summary>
  public interface ICaptionProvider2 : ICaptionProvider
  {
    #region Interface

    /// <summary>
    /// Gets the caption of a type member
    /// </summary>
    /// <param name="entity">Entity that declares member</param>
    /// <param name="memberPath">Member path</param>
    /// <returns>Caption</returns>
    string GetCaption(object entity, string memberPath);
    
    #endregion
  }
}
