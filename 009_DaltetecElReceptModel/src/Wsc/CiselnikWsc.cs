/*
 * Declares the code-list service. ReadLastVersions returns name and version pairs as CiselnikVerze
 * structs, and ReadLastVersion gives the version string for one list type. That string is the
 * verze argument LoadAll takes to fetch entries, either as Ciselnik items chosen by a runtime Type
 * or typed through the generic overload.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Selvadex.Core.Assertion.Attributes;
using Daltetec.ElRecept.Model.Security;
using Daltetec.ElRecept.Model.Ciselniky;
using Daltetec.ElRecept.Model.Subjekty;
using Daltetec.ElRecept.Model.Recepty;
using Daltetec.ElRecept.Model.Filters.Admin;
using Daltetec.ElRecept.Model.Prehledy;
using Daltetec.ElRecept.Model.Filters.Recepty;
using Daltetec.ElRecept.Model.Filters.Prehledy;
using Daltetec.ElRecept.Model.Admin;
using System.Web;

namespace Daltetec.ElRecept.Model.Wsc
{
    public struct CiselnikVerze
    {
        public string name;
        public string version;
    }

    public interface ICiselnikWsc
    {
        CiselnikVerze[] ReadLastVersions();

        string ReadLastVersion(Type ciselnikType);

        IList<Ciselnik> LoadAll(Type ciselnikType, string verze);

        IList<T> LoadAll<T>(string verze);
    }
}
