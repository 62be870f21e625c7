// Stand-in for SayKit (the publisher's SDK: localisation and remote config), written from this game's calls:
// SayKit.Get(key), SayKit.HasKey(key), SayKit.language (compared with SystemLanguage), SayKitLanguage.Default (the
// game's SayKitConfig) and SayPromoResponseLine (an element of the game's SayPromoResponse.lines, whose fields the game
// never reads). The game calls no remote config and tracks no event through SayKit, so neither is here.
//
// The localised strings ship with the game as one TextAsset that the host registers in StandIn.Assets under
// "SayKit/localization": a JSON object of language -> key -> text, the languages named as UnityEngine.SystemLanguage
// names, e.g. {"English": {"play": "Play"}, "French": {"play": "Jouer"}}. It is read once (again only if another asset
// is registered there). Get looks in the current language, then in English, and answers the key itself when neither
// has it.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class SayKit
{
    public const string LocalizationPath = "SayKit/localization";

    static TextAsset _source;
    static Dictionary<string, Dictionary<string, string>> _strings;

    // The player's language; English until the host sets another.
    public static SystemLanguage language { get; set; } = SystemLanguage.English;

    static SayKit()
    {
        StandIn.Engine.Resetting += () =>
        {
            _source = null;
            _strings = null;
            language = SystemLanguage.English;
        };
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        return TryGet(key, out string text) ? text : key;
    }

    public static bool HasKey(string key) => key != null && TryGet(key, out _);

    static bool TryGet(string key, out string text)
    {
        var strings = Strings();
        text = null;
        return (strings.TryGetValue(language.ToString(), out var table) && table.TryGetValue(key, out text))
            || (strings.TryGetValue(nameof(SystemLanguage.English), out table) && table.TryGetValue(key, out text));
    }

    static Dictionary<string, Dictionary<string, string>> Strings()
    {
        var asset = StandIn.Assets.Get<TextAsset>(LocalizationPath);
        if (_strings != null && ReferenceEquals(asset, _source)) return _strings;
        _source = asset;
        _strings = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        if (asset == null) return _strings;
        try
        {
            using var doc = JsonDocument.Parse(asset.text);
            foreach (var lang in doc.RootElement.EnumerateObject())
            {
                if (lang.Value.ValueKind != JsonValueKind.Object) continue;
                var table = new Dictionary<string, string>();
                foreach (var entry in lang.Value.EnumerateObject())
                    table[entry.Name] = entry.Value.ValueKind == JsonValueKind.String ? entry.Value.GetString() : entry.Value.GetRawText();
                _strings[lang.Name] = table;
            }
        }
        catch (JsonException e)
        {
            Debug.LogError($"SayKit: {LocalizationPath} is not a JSON object of language -> key -> text: {e.Message}");
        }
        return _strings;
    }
}

public enum SayKitLanguage
{
    Default,
    English,
    French,
    German,
    Italian,
    Spanish,
    Portuguese,
    Russian,
    Japanese,
    Korean,
    ChineseSimplified,
    ChineseTraditional,
}

[Serializable]
public class SayPromoResponseLine
{
}
