using System;

namespace Daltetec.ElRecept.Model.Recepty
{
    /// <summary>
    /// Notifikace k léčivému přípravku.
    /// </summary>
    [Serializable]
    public class NotifikaceLp
    {
    }
}
