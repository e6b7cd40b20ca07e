/*
 * Builds, reconciles and stores the user's list of language flags. It uses the server's language
 * list and a local "FlagInfos" table, which holds a shared "AllFlags" row and one row per
 * lower-cased user name. GetUserFlags compares the cached rows with the server list and rebuilds
 * them when they differ. It then marks one source and one target language, trims and filters the
 * list by domain, region and off-version settings, and publishes view models to
 * CacheService.Current.Flags. The save methods write the per-user row and refresh that same cache
 * only after a successful write. Every method reads CacheService.Current.User, so a user must be
 * set before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Client.EntityModels.Login;
using Client.MapModels;
using Core.ClientService.Client;
using Client.Common.Base;
using Client.Service.StaticService;
using Client.EntityModels.Menu;
using Core.Model;
using System.Reflection;
using Client.Basic;
using Client.Common.ViewModel;
using Lib.Log;

namespace Client.Service.WcfService
{
    public partial class LocalClientService : ViewModelBase
    {
        /// <summary>
        /// Runs on a thread-pool task. If the server returns a null or empty language list, the
        /// exception thrown below faults the returned task instead of returning a list.
        /// </summary>
        public Task<List<FlagInfo>> GetUserFlags()
        {
            return Task.Run(async () =>
            {
                Log.Info("GetUserLanguageTypeListAsync->Start!");
                var langs = await ClientManager.GetUserLanguageTypeListAsync("zh-CN");
                if (langs == null || langs.Count == 0)
                {
                    throw new Exception("User languages error！");
                }
                Log.Info("GetUserLanguageTypeListAsync->End! Count:"+langs.Count);
                // A separate LocalClientService instance is created only to read the configuration
                // row whose key equals the lower-cased user name. Its SoureLangCode and
                // TargetLangCode are the preferred source and target.
                var userSet = new LocalClientService().GetUserConfiguration((X, K) => X == CacheService.Current.User.UserName.ToLower());
                var allsavedflags = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => "AllFlags" == Y);
                var rets = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => CacheService.Current.User.UserName.ToLower() == Y);
                // The cached "AllFlags" list is reused only if its codes and the server's codes
                // match as sets with equal counts, and a per-user row exists. For example, server
                // {en, fr} with cached {en, fr} passes, while cached {en, de} fails and goes to
                // the rebuild branch below.
                if (allsavedflags != null
                    && allsavedflags.All(x=> langs.Any(y=>y.Value==x.LangCode))
                    && allsavedflags.Count == langs.Count
                    && langs.All(x => allsavedflags.Any(y => y.LangCode == x.Value))
                    && rets != null)
                {
                    // Keeps the shared flags that also appear in the user's row. A count that
                    // differs from the user row means that row holds codes missing from the shared
                    // list, so the whole list is rebuilt from the server.
                    var interFlags= allsavedflags.Where(x => rets.Any(y => y.LangCode == x.LangCode)).ToList();
                    if (interFlags.Count != rets.Count)
                    {
                        var source = userSet.SoureLangCode;
                        var target = userSet.TargetLangCode;
                        Log.Info("Different flags！reset to current flags from server！");
                        // Image paths come from the language code. For example, "en" gives
                        // "/Client.Common;component/Images/Flags/en_small.png", plus matching
                        // "_selected" and "_normal" paths.
                        rets = langs.Select(flag => new FlagInfo()
                        {
                            ImageUrlSmall = "/Client.Common;component/Images/Flags/"+flag.Value+"_small.png",
                            ImageUrlChecked = "/Client.Common;component/Images/Flags/" + flag.Value + "_selected.png",
                            ImageUrl = "/Client.Common;component/Images/Flags/" + flag.Value + "_normal.png",
                            LangCode = flag.Value,
                        }).ToList();
                        // If the preferred source is not in the list, the fallback is the first
                        // flag after any leading flags equal to the target. That is normally the
                        // first flag, or the second one if the first is the target. source is
                        // updated so the target fallback below avoids the same flag.
                        if (rets.FirstOrDefault(t=>(t.LangCode == source)) == null)
                        {
                            rets.SkipWhile(X=>X.LangCode==target).First().IsSourceLang = true;
                            source =rets.SkipWhile(X => X.LangCode == target).First().LangCode;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => (t.LangCode == source)).IsSourceLang = true;
                        }
                        // Same fallback for the target, skipping leading flags equal to the
                        // possibly updated source. First() throws if no flag is left.
                        if (rets.FirstOrDefault(t => (t.LangCode == target)) == null)
                        {
                            rets.SkipWhile(X => X.LangCode == source).First().IsTargetLang = true;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => (t.LangCode == target)).IsTargetLang = true;
                        }
                        // The rebuilt list is stored under the shared "AllFlags" key, not under
                        // the user's key.
                        STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", rets);
                    }else if (rets != null)
                    {
                        // Clears both marks before they are set again, so exactly one source and
                        // one target flag end up marked from the user's configuration.
                        rets.ForEach(X =>
                        {
                            X.IsTargetLang = X.IsSourceLang = false;
                        });
                        var source = userSet.SoureLangCode;
                        var target = userSet.TargetLangCode;
                        if (rets.FirstOrDefault(t => (t.LangCode == source)) == null)
                        {
                            rets.SkipWhile(X => X.LangCode == target).First().IsSourceLang = true;
                            source = rets.SkipWhile(X => X.LangCode == target).First().LangCode;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => (t.LangCode == source)).IsSourceLang = true;
                        }
                        if (rets.FirstOrDefault(t => (t.LangCode == target)) == null)
                        {
                            rets.SkipWhile(X => X.LangCode == source).First().IsTargetLang = true;
                        }
                        else
                        {
                            rets.FirstOrDefault(t => (t.LangCode == target)).IsTargetLang = true;
                        }
                    }
                    else
                    {
                        rets = langs.Select(flag => new FlagInfo()
                        {
                            ImageUrlSmall = "/Client.Common;component/Images/Flags/" + flag.Value + "_small.png",
                            ImageUrlChecked = "/Client.Common;component/Images/Flags/" + flag.Value + "_selected.png",
                            ImageUrl = "/Client.Common;component/Images/Flags/" + flag.Value + "_normal.png",
                            LangCode = flag.Value,
                        }).ToList();
                        rets.First().IsSourceLang = true;
                        rets.Skip(1).First().IsTargetLang = true;
                        var res = STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", rets);
                    }
                }
                else
                {
                    // Cache is missing or out of step with the server. The list is rebuilt and the
                    // first flag is marked as source and the second as target. Skip(1).First()
                    // throws when the server returns a single language.
                    rets = langs.Select(flag => new FlagInfo()
                    {
                        ImageUrlSmall = "/Client.Common;component/Images/Flags/" + flag.Value + "_small.png",
                        ImageUrlChecked = "/Client.Common;component/Images/Flags/" + flag.Value + "_selected.png",
                        ImageUrl = "/Client.Common;component/Images/Flags/" + flag.Value + "_normal.png",
                        LangCode = flag.Value,
                    }).ToList();
                    rets.First().IsSourceLang = true;
                    rets.Skip(1).First().IsTargetLang = true;
                    var res = STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", "AllFlags", rets);
                }
                // The cap of 12 is applied before domain filtering, so the filtered list can hold
                // fewer than 12 flags.
                rets = rets.Take(12).ToList();
                rets = HandleSepicalFlags(CacheService.Current.DomainType, rets);
                // Mapped view models are published to the shared cache. The entity list is also
                // returned to the caller.
                CacheService.Current.Flags = rets.Select(t => FlagInfoMapper.MapEntityToVModel(t)).ToList();
                return rets;
            });
        }
        /// <summary>
        /// Returns false when no shared list is cached. When the cached count differs from the
        /// number of LanguageType names, it passes the old list to HandleSetAllFlags with true and
        /// reports a change.
        /// </summary>
        public bool IsFlagsChanged()
        {
            var oldflags = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => "AllFlags" == Y);
            if (oldflags == null || oldflags.Count == 0)
            {
                return false;
            }
            var allFlags = Enum.GetNames(typeof(LanguageType));
            if (oldflags.Count != allFlags.Count())
            {
                HandleSetAllFlags(oldflags, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Edits the passed list in place and returns the same instance. Bo and Ug drop the
        /// "langsetting" menu, Bai also drops "chat", and other domains are left unchanged.
        /// </summary>
        private List<MenuInfo> HandleSepicalMenus(DomainType para, List<MenuInfo> allMenus)
        {
            var retMenus = allMenus;
            switch (para)
            {
                case DomainType.Bo:
                    if (allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")) != null)
                    {
                        allMenus.Remove(allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")));
                    }
                    retMenus = allMenus;
                    break;
                case DomainType.Ug:
                    if (allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")) != null)
                    {
                        allMenus.Remove(allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")));
                    }
                    retMenus = allMenus;
                    break;
                case DomainType.Bai:
                    if (allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")) != null)
                    {
                        allMenus.Remove(allMenus.FirstOrDefault(t => (t.Tag.ToString() == "langsetting")));
                    }
                    if (allMenus.FirstOrDefault(t => (t.Tag.ToString() == "chat")) != null)
                    {
                        allMenus.Remove(allMenus.FirstOrDefault(t => (t.Tag.ToString() == "chat")));
                    }
                    retMenus = allMenus;
                    break;
                default:
                    retMenus = allMenus;
                    break;
            }
            return retMenus;
        }
        /// <summary>
        /// para is compared as a case-sensitive domain name. "Bo" keeps only "zs" and "bo", "Ug"
        /// keeps only "zs" and "ug", and any other value removes "ug", "bo" and "undefined".
        /// </summary>
        public List<FlagInfo> HandleSepicalFlags(string para,List<FlagInfo> allFlags)
        {
            var retFlags = allFlags;
            switch (para)
            {
                case "Bo":
                    retFlags = allFlags.Where(t => t.LangCode == "zs" || (t.LangCode == "bo" && t.LangCode != "undefined")).ToList();
                    break;
                case "Ug":
                    retFlags = allFlags.Where(t => t.LangCode == "zs" || (t.LangCode == "ug" && t.LangCode != "undefined")).ToList();
                    break;
                default:
                    retFlags = allFlags.Where(t => (t.LangCode != "ug" && t.LangCode != "bo" && t.LangCode != "undefined")).ToList();
                    break;
            }
            // For Korea, "ko" and then "en" are moved to the front. For example, [zs, en, ko, fr]
            // becomes [ko, en, zs, fr]. A missing code is simply not re-inserted.
            if (CountryBase.CountryRegion == CountryRegion.Korea)
            {
                var kor = retFlags.FirstOrDefault(T => T.LangCode == "ko")?.DeepCopy();
                var eng = retFlags.FirstOrDefault(T => T.LangCode == "en")?.DeepCopy();
                retFlags.Remove(retFlags.FirstOrDefault(T => T.LangCode == "ko"));
                retFlags.Remove(retFlags.FirstOrDefault(T => T.LangCode == "en"));
                if (eng != null) retFlags.Insert(0, eng);
                if (kor != null) retFlags.Insert(0, kor);
            }
            // The off version narrows the list to English, Russian and French, compared
            // case-insensitively.
            if (CacheService.Current.IsOffVersion)
            {
                retFlags = retFlags.Where(X => X.LangCode.ToLower() == "en" || X.LangCode.ToLower() == "ru" || X.LangCode.ToLower() == "fr").ToList();
            }
            // "ii" is removed as the last step whatever the domain or region, with a
            // case-insensitive comparison.
            return retFlags.Where(T => T.LangCode.ToLower() != "ii").ToList();
        }
        /// <summary>
        /// Sets each flag's Name from the LangUnit property named "StringFlags_" plus the
        /// upper-cased code, read on LanguageManager.Lang. For example, "en" reads StringFlags_EN.
        /// A missing property or null value throws, the error is written to the console, and that
        /// flag's Name stays unchanged. The same list is returned.
        /// </summary>
        public List<FlagInfo> FlagInfo4Lang(List<FlagInfo> flags)
        {
            flags.ForEach(flag =>
            {
                try
                {
                    flag.Name = typeof(LangUnit).GetProperties().FirstOrDefault(T=>T.Name == ("StringFlags_" + flag.LangCode.ToUpper())).GetValue(LanguageManager.Lang).ToString();
                }
                catch (Exception err)
                {
                    Console.WriteLine(err.Message);
                }
            });
            return flags;
        }
        /// <summary>
        /// Writes the whole list to the current user's row. The cached view models are replaced
        /// only when SetRow reports success.
        /// </summary>
        public Task<bool> SaveUserFlags(List<FlagInfo> flags)
        {
            return Task.Run(() =>
            {
                var res = STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", CacheService.Current.User.UserName.ToLower(), flags);
                if (res)
                {
                    CacheService.Current.Flags = flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return res;
            });
        }
        /// <summary>
        /// Writes the same table and key as SaveUserFlags and updates the cache under the same
        /// success rule.
        /// </summary>
        public Task<bool> SaveUserLanguages(List<FlagInfo> flags)
        {
            return Task.Run(() =>
            {
                var res = STSHelper.SetRow<string, List<FlagInfo>>("FlagInfos", CacheService.Current.User.UserName.ToLower(), flags);
                if (res)
                {
                    CacheService.Current.Flags= flags.Select(T => FlagInfoMapper.MapEntityToVModel(T)).ToList();
                }
                return res;
            });
        }
        /// <summary>
        /// Reads the user's row. If none exists, it blocks on .Result to build and save the
        /// defaults, then reads the row again. If that save fails, it returns null.
        /// </summary>
        public Task<List<FlagInfo>> GetUserLanguages()
        {
            return Task.Run(() =>
            {
                var ret = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => CacheService.Current.User.UserName.ToLower() == Y);
                if (ret==null)
                {
                    if (SaveUserFlags(GetDefaultFlags().Result).Result)
                    {
                        ret = STSHelper.FindRecord<string, List<FlagInfo>>("FlagInfos", (Y, K) => CacheService.Current.User.UserName.ToLower() == Y);
                    }
                }
                return ret;
            });
        }
    }
}
