/*
 * Fixed GUIDs for two business resource types, built once in the static constructor. Looking up
 * any other ResBusinessType with the indexer throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace Core.Model;

public class ResBusiness
{
    static ResBusiness()
    {
        ResourcesGuidDic = new Dictionary<ResBusinessType, Guid>
        {
            { ResBusinessType.ClientLogin, Guid.Parse("bb704391-e35a-414f-8a2e-21e367c400f1") },

            { ResBusinessType.WebTranslate, Guid.Parse("0d152018-82fa-456a-b19c-c091e6ba124d") },
        };
    }

    public static Dictionary<ResBusinessType, Guid> ResourcesGuidDic { get; private set; }
}
