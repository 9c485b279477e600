/*
 * Uses TALDEVANSerializedDictionary and its nested and ScriptableObject variants as ordinary
 * dictionaries. The checks cover keys keeping insertion order, replacing a value keeping the
 * entry's place, and removal dropping the entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLia.Extentions;
using Xunit;

public class SerializedDictionaryTests : SceneTest
{
    [Fact]
    public void StringDictionaryStoresFindsReplacesAndRemovesPairs()
    {
        TALDEVANSerializedDictionary names = new TALDEVANSerializedDictionary();
        names.Add("sid", "sloth");
        names["manny"] = "mammoth";
        names["sid"] = "hero";

        // As with Dictionary, Add on an existing key throws ArgumentException and reading a
        // missing key throws KeyNotFoundException. The earlier indexer write replaced sid's value
        // without moving it behind manny.
        Assert.Throws<ArgumentException>(() => names.Add("sid", "again"));
        Assert.Throws<KeyNotFoundException>(() => names["diego"]);
        Assert.Equal(new[] { "sid", "manny" }, names.Keys);
        Assert.Equal("hero", names["sid"]);
        Assert.True(names.TryGetValue("manny", out string manny));
        Assert.Equal("mammoth", manny);
        // Removing a pair needs the value to match as well: manny holds mammoth, so the tiger pair
        // removes nothing.
        Assert.False(names.Remove(new KeyValuePair<string, string>("manny", "tiger")));
        Assert.True(names.Remove("sid"));
        Assert.False(names.Remove("sid"));
        Assert.Equal(new[] { new KeyValuePair<string, string>("manny", "mammoth") }, names);
        names.Clear();
        Assert.Empty(names);
    }

    [Fact]
    public void NestedAndScriptableDictionariesKeepTheirValuesThroughReplaceAndRemove()
    {
        TALDEVANSerializedDictionaryDictionary herds = new TALDEVANSerializedDictionaryDictionary();
        herds["north"] = new TALDEVANSerializedDictionary();
        herds["north"]["leader"] = "manny";
        TALDEVANSerializedScriptableDictionary assets = ScriptableObject.CreateInstance<TALDEVANSerializedScriptableDictionary>();
        ScriptableObject first = ScriptableObject.CreateInstance<ScriptableObject>();
        ScriptableObject second = ScriptableObject.CreateInstance<ScriptableObject>();

        assets["melon"] = first;
        assets["melon"] = second;
        assets["acorn"] = first;

        Assert.Equal("manny", herds["north"]["leader"]);
        // melon was written twice, yet entries[0] holds second, so the replacement happened in
        // place. After melon is removed, only acorn is left, holding first.
        Assert.Same(second, assets.entries[0].value);
        Assert.Same(second, assets["melon"]);
        Assert.True(assets.Remove("melon"));
        Assert.Same(first, Assert.Single(assets.entries).Value);
        Assert.False(assets.ContainsKey("melon"));
    }
}
