/*
 * Serializable corpus results: CorpusResult holds source strings with an optional language, and
 * CorpusPairResult adds matching target strings and their optional language.
 */
using System;
using System.Collections.Generic;
using Core.Model;

namespace Core.ClientService.DataContract
{
    [Serializable]
    public class CorpusResult
    {
        public List<string> Source { get; set; }
        public LanguageType? SourceLang { get; set; }
    }

    [Serializable]
    public class CorpusPairResult : CorpusResult
    {
        public List<string> Target { get; set; }
        public LanguageType? TargetLang { get; set; }
    }
}
