using System.Collections.Generic;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The castle's flags that show the customized flag: still ones and waving ones.
    /// </summary>
    public interface ICustomizeFlagRendererProvider
    {
        IEnumerable<MeshFilter> GetStaticFlags();

        IEnumerable<MeshFilter> GetWavingFlags();
    }
}
