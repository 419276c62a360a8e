// Stand-in for the WinRT class Windows.Globalization.Fonts.LanguageFontGroup (Windows 8 and
// later), which is not available to a .NET Framework program built here. It answers the one
// question the annotation handler asks: the font family that the platform recommends for user
// interface text in a language.
using System;

namespace Windows.Globalization.Fonts
{
    /// <summary>
    /// A recommended font.
    /// </summary>
    public sealed class LanguageFont
    {
        internal LanguageFont(string fontFamily)
        {
            FontFamily = fontFamily;
        }

        public string FontFamily { get; private set; }
    }

    /// <summary>
    /// The fonts recommended for a language (BCP-47 tag such as "ja-JP" or "zh-Hant").
    /// </summary>
    public sealed class LanguageFontGroup
    {
        public LanguageFontGroup(string languageTag)
        {
            UITextFont = new LanguageFont(GetUITextFontFamily(languageTag ?? ""));
        }

        public LanguageFont UITextFont { get; private set; }

        private static string GetUITextFontFamily(string languageTag)
        {
            string tag = languageTag.ToLowerInvariant();
            if (tag.StartsWith("ja"))
            {
                return "Yu Gothic UI";
            }
            if (tag.StartsWith("ko"))
            {
                return "Malgun Gothic";
            }
            if (tag.StartsWith("zh"))
            {
                // Traditional script for zh-Hant and the regions that write it.
                bool traditional = tag.Contains("hant") || tag.EndsWith("-tw") || tag.EndsWith("-hk") || tag.EndsWith("-mo");
                return traditional ? "Microsoft JhengHei UI" : "Microsoft YaHei UI";
            }
            if (tag.StartsWith("th"))
            {
                return "Leelawadee UI";
            }
            return "Segoe UI";
        }
    }
}
