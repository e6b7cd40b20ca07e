/*
 * Applies a language pack: setting Source fetches the pack's key-to-text table from
 * LanguageManager and copies matching texts into this object's dependency properties.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Client.Basic
{
    public partial class LangUnit
    {
        /// <summary>
        /// 加载语言资源包Uri：语言名（如 zh-CN）或自定义的 xaml 语言包
        /// </summary>
        public Uri Source
        {
            get
            {
                return _Source;
            }
            set
            {
                // Assigning an equal Uri does nothing, so the same pack can't be reapplied without
                // setting another value first. Null is stored, but texts already applied stay.
                if (_Source != value)
                {
                    _Source = value;
                    if (_Source != null)
                    {
                        var texts = LanguageManager.GetLanguage(_Source);
                        // Looks up each property by its registered name. Properties missing from
                        // the pack keep their current text.
                        foreach (var propertyField in typeof(LangUnit).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(DependencyProperty)))
                        {
                            var property = (DependencyProperty)propertyField.GetValue(null);
                            if (!texts.TryGetValue(property.Name, out var text))
                            {
                                continue;
                            }
                            if (text == "x:Null")
                            {
                                text = "";
                            }
                            else if (LanguageManager.IsForeignVersion && ReplaceStrs.Any(str => text.Contains(str)))
                            {
                                // Replaces the second entry, then the last, with the first: with
                                // entries A, B, C, the text "B, C" becomes "A, A".
                                text = text.Replace(ReplaceStrs.Skip(1).First(), ReplaceStrs.First()).Replace(ReplaceStrs.Last(), ReplaceStrs.First());
                            }
                            SetValue(property, text);
                        }
                    }
                }
            }
        }

        public void SetCulture(string culture)
        {
            // A name such as "zh-CN" becomes a relative Uri whose text serves as the pack key.
            Source = new Uri(culture, UriKind.RelativeOrAbsolute);
        }
    }
}
