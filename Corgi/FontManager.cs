/*
 * Chooses a font for the current language and caches each font after loading it from Resources at
 * "Fonts/" plus the enum name.
 */
using System.Collections.Generic;
using UnityEngine;
using Corgi;
using Corgi.UI;

namespace Corgi
{
public class FontManager : Singleton<FontManager>
 {
    /// <summary>
    /// Instance
    /// </summary>
    public static FontManager instance
    {
        get { return Singleton<FontManager>.Instance; }
    }
    
    private const string FONT_PATH = "Fonts/";
    
    private Dictionary<FontType, Font> _fontDict = new Dictionary<FontType, Font>();
    
    public enum FontType
    {
        NotoSansCJKkr_Bold,
        UDTypos515,
    }
    
    /// <summary>
    /// Japanese gets UDTypos515; every other language falls through to NotoSansCJKkr_Bold.
    /// </summary>
    public Font GetFont(LangType langType)
    {
        switch (langType) {
        case LangType.ja:
            return GetFontResource(FontType.UDTypos515);
        default:
            return GetFontResource(FontType.NotoSansCJKkr_Bold);
        }
    }

    /// <summary>
    /// The first request adds a null placeholder, so a font that fails to load is looked up in
    /// Resources again on every later call.
    /// </summary>
    private Font GetFontResource(FontType fontType)
    {
        if (null == _fontDict) { return null; }

        if (false == _fontDict.ContainsKey(fontType))
            _fontDict.Add(fontType, null);

        if (true == _fontDict.ContainsKey(fontType))
        {
            if (null != _fontDict[fontType])
                return _fontDict[fontType];

            return LoadFontResource(fontType);
        }

        return null;
    }
    
    /// <summary>
    /// Builds a path such as "Fonts/UDTypos515"; the cache is updated only on a successful load,
    /// otherwise the null placeholder is returned.
    /// </summary>
    private Font LoadFontResource(FontType fontType)
    {
        Font font = null;
        string filePath = CorgiString.Format("{0}{1}", FONT_PATH, fontType.ToString());
        font = Resources.Load<Font>(filePath);
        if (font != null)
            _fontDict[fontType] = font;
        return _fontDict[fontType];
    }
}
}
