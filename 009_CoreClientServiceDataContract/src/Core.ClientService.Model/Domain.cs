/*
 * A serializable tree node: each domain has an id, depth, text and child list, which may be null.
 */
using System;
using System.Collections.Generic;

namespace Core.ClientService.Model
{
    /// <summary>
    /// 记忆库领域（树）
    /// </summary>
    [Serializable]
    public class Domain
    {
        public int Id { get; set; }

        public int Depth { get; set; }

        public string Content { get; set; }

        public List<Domain> Domains { get; set; }
    }
}
