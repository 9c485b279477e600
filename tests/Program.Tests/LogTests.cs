/*
 * Checks TALDEVANLog's static logging and listeners, and the TALDEVANLogData channel store. Each
 * entry is appended as a "[type]: message" line to its channel and to ALL. The static log's store
 * is shared with other tests, so its checks use EndsWith, while the other checks build a fresh
 * store with ScriptableObject.CreateInstance.
 */
using System;
using System.Linq;
using UnityEngine;
using VelvaLia.Log;
using Xunit;

public class LogTests : SceneTest
{
    [Fact]
    public void LogRecordsInItsChannelAndAllAndTellsItsListenersWhileChannelsGetDistinctColours()
    {
        int told = 0;
        Action listener = () => told++;
        TALDEVANLog.AddListener(listener);
        // Adding the same listener twice registers it once: two logs give told 2, and a single
        // removal silences it.
        TALDEVANLog.AddListener(listener);
        // With no channel or type given, the entry goes in as kInfo and appears only under ALL.
        TALDEVANLog.Log("ready");
        TALDEVANLog.Log("lag", "Net", TALDEVANLogType.kWarn);
        TALDEVANLog.RemoveListener(listener);
        TALDEVANLog.Log("gone", "Net", TALDEVANLogType.kErr);

        Assert.Equal(2, told);
        Assert.EndsWith("[kWarn]: lag\n[kErr]: gone\n", TALDEVANLog.LogData.GetChannelLog("Net"));
        Assert.EndsWith("[kInfo]: ready\n[kWarn]: lag\n[kErr]: gone\n", TALDEVANLog.LogData.GetChannelLog("ALL"));

        // Each run of five channels deals the five colours once.
        TALDEVANLogData data = ScriptableObject.CreateInstance<TALDEVANLogData>();
        // Ten new channels, two runs of five; none may get the white that ALL uses.
        Color[] colours = Enumerable.Range(0, 10).Select(i => data.GetChannel("Channel" + i).m_color).ToArray();
        Assert.Equal(Color.white, data.GetChannelColor("ALL"));
        Assert.DoesNotContain(Color.white, colours);
        Assert.Equal(5, colours.Take(5).Distinct().Count());
        // Sorting by a weighted sum of the components lets the two runs be compared as sets of
        // colours.
        Assert.Equal(colours.Take(5).OrderBy(c => c.r + 2 * c.g + 4 * c.b), colours.Skip(5).OrderBy(c => c.r + 2 * c.g + 4 * c.b));
    }

    [Fact]
    public void ClearingAChannelDropsItsMessagesAndTheirCopiesAndClearingAllResets()
    {
        TALDEVANLogData data = ScriptableObject.CreateInstance<TALDEVANLogData>();
        data.Log("boot");
        data.Log("a", "Net");
        data.Log("b", "Audio");
        data.Log("c", "Net");

        // Clearing Net also removes its lines from ALL but keeps the channel listed; clearing an
        // unknown channel changes nothing.
        data.Clear("Net");
        data.Clear("Unknown");

        Assert.Equal(string.Empty, data.GetChannelLog("Net"));
        Assert.Equal("[kInfo]: boot\n[kInfo]: b\n", data.GetChannelLog("ALL"));
        Assert.Equal(new[] { "ALL", "Net", "Audio" }, data.GetChannelNames());
        // Clear(0) drops every channel but ALL and empties its log.
        data.Clear(0);
        Assert.Equal(new[] { "ALL" }, data.GetChannelNames());
        Assert.Equal(string.Empty, data.GetChannelLog("ALL"));
    }
}
