namespace Selvadex.Core.Security
{
using System.Security;

/// <summary>
/// Application permission
/// </summary>
public interface IPermission: System.Security.IPermission, ISecurityEncodable
{
  /// <summary>
  /// Get wether the demend is granted
  /// </summary>
  /// <returns>True if permission is granted. False by default</returns>
  bool IsGranted(); 
}
}
