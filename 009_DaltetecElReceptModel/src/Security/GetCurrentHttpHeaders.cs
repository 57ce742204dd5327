using System.Collections.Specialized;

namespace Daltetec.ElRecept.Model.Security
{
    /// <summary>
    /// Metoda pro zjištění HttpHeaders z daného prostředí.
    /// </summary>
    /// <returns>HttpHeaders</returns>
    public delegate NameValueCollection GetCurrentHttpHeaders();
}
