/*
 * Provides string-keyed dictionary types that Unity can serialize, and a channel-based log kept in
 * memory. Each concrete dictionary pairs its own entry type with either a factory property or a
 * public entries list that Unity serializes. Logging flows from the static TALDEVANLog, which
 * creates one TALDEVANLogData on demand, hands each message to it and then calls every registered
 * listener. TALDEVANLogData files each message under its named channel and also under the "ALL"
 * channel, so "ALL" holds the combined stream. Clearing a named channel also strips that channel's
 * copies out of "ALL".
 */
using System;
using System.Linq;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using VelvaLia.Spline;
namespace VelvaLia.Extentions
{
    /// <summary>
    /// Fixes the key type to string, so subclasses only choose the value type.
    /// </summary>
    public abstract class UnityDictionary<V> : UnityDictionary<string, V>
    {
        protected UnityDictionary () { }
    }
    public abstract class ScriptableUnityDictionary<V> : ScriptableUnityDictionary<string, V> {}
    #region serializablerach
    [Serializable]
    public sealed class DictionaryKvp : KvpTemplate<TALDEVANSerializedDictionary>
    {
        public DictionaryKvp (string key, TALDEVANSerializedDictionary value)
            : base (key, value) { }
    }
    /// <summary>
    /// Serializable object that encapsulates the generic Dictionary, for inspector display.
    /// </summary>
    [Serializable]
    public class TALDEVANSerializedDictionaryDictionary : 
        TALDEVANSerializedDictionaryTemplate<TALDEVANSerializedDictionary, DictionaryKvp>
    {
        /// <summary>
        /// Returns a factory that wraps a key and value in a DictionaryKvp; each read of the
        /// property builds a new lambda.
        /// </summary>
        protected override Func<string, TALDEVANSerializedDictionary, DictionaryKvp> KVTConstructor {
            get { return (k, v) => new DictionaryKvp (k, v); }
        }
    }
    [Serializable]
    public sealed class StringListKvp : KvpTemplate<List<string>>
    {
        public StringListKvp (string key, List<string> value)
            : base (key, value) { }
    }
    [Serializable]
    public class TALDEVANSerializedListDictionaryString : 
        TALDEVANSerializedDictionaryTemplate<List<string>, StringListKvp>
    {

        protected override Func<string, List<string>, StringListKvp> KVTConstructor {
            get { return (k, v) => new StringListKvp (k, v); }
        }
    }
    [Serializable]
    public sealed class ListKvp : KvpTemplate<List<UnityEngine.Object>>
    {
        public ListKvp (string key, List<UnityEngine.Object> value)
            : base (key, value) { }
    }
    [Serializable]
    public class TALDEVANSerializedListDictionary : 
        TALDEVANSerializedDictionaryTemplate<List<UnityEngine.Object>, ListKvp>
    {

        protected override Func<string, List<UnityEngine.Object>, ListKvp> KVTConstructor {
            get { return (k, v) => new ListKvp (k, v); }
        }
    }
    [Serializable]
    public sealed class ScriptableObjectKvp :
        UnityNameValuePair<ScriptableObject>
    {

        /// <summary>
        /// Public so Unity serializes it; the Value override reads and writes this field, so it is
        /// the stored value for the entry.
        /// </summary>
        public ScriptableObject value;

        public ScriptableObjectKvp (string key, ScriptableObject value)
            : base (key, value) { }

        public override ScriptableObject Value {
            get { return value; }
            set { this.value = value; }
        }
    }
    [Serializable]
    public class TALDEVANSerializedScriptableDictionary :
        ScriptableUnityDictionary<ScriptableObject>
    {
        /// <summary>
        /// Serialized backing store for the dictionary; entries keep insertion order and are
        /// searched linearly by key.
        /// </summary>
        public List<ScriptableObjectKvp> entries = new List<ScriptableObjectKvp> ();

        /// <summary>
        /// The getter builds a new list each call via ConvertAll, so adding to or removing from the
        /// returned list does not change entries. The setter turns null into an empty list and
        /// otherwise rebuilds every pair as a fresh ScriptableObjectKvp holding the same key and
        /// value.
        /// </summary>
        protected override List<UnityKeyValuePair<string, ScriptableObject>> KeyValuePairs {
            get {
                return entries.ConvertAll (x => {
                    return (UnityKeyValuePair<string, ScriptableObject>)x;
                });
            }
            set {
                if (value == null) {
                    entries = new List<ScriptableObjectKvp> ();
                    return;
                }
                entries = value.ConvertAll (x => new ScriptableObjectKvp (x.Key, x.Value));
            }
        }

        /// <summary>
        /// For an existing key, a null value removes the entry and a non-null value replaces it at
        /// the same index; a missing key is appended even when the value is null. Example: with
        /// keys [a, b], setting "a" to null leaves [b], and setting "c" to null gives [b, c].
        /// </summary>
        protected override void SetKeyValuePair (string k, ScriptableObject v) 
        {
            // FindIndex returns -1 when nothing matches and otherwise only the first match, so if
            // a key appears twice only its first entry is changed.
            int exists = entries.FindIndex(x=>x.Key == k);
            if (exists != -1) {
                if (v == null) {
                    entries.RemoveAt (exists);
                } else {
                    entries [exists] = new ScriptableObjectKvp(k, v);
                }
            } else {
                entries.Add (new ScriptableObjectKvp(k, v));
            }
        }

    }
    [Serializable]
    public sealed class ScriptableDictionaryKvp :
        UnityNameValuePair<TALDEVANSerializedScriptableDictionary>
    {
        /// <summary>
        /// Public serialized field behind the Value override; it holds the nested dictionary for
        /// this key.
        /// </summary>
        public TALDEVANSerializedScriptableDictionary map;

        public ScriptableDictionaryKvp (string key, TALDEVANSerializedScriptableDictionary value)
            : base(key, value) { }

        public override TALDEVANSerializedScriptableDictionary Value {
            get { return map; }
            set { map = value; }
        }
    }
    [Serializable]
    public class TALDEVANSerializedScriptableDictionaryDictionary : 
        ScriptableUnityDictionary<TALDEVANSerializedScriptableDictionary>
    {
        /// <summary>
        /// Same role as entries in TALDEVANSerializedScriptableDictionary: the serialized, linearly
        /// searched list of pairs.
        /// </summary>
        public List<ScriptableDictionaryKvp> entries = new List<ScriptableDictionaryKvp> ();

        protected override List<UnityKeyValuePair<string, TALDEVANSerializedScriptableDictionary>> KeyValuePairs {
            get {
                return entries.ConvertAll (x => {
                    return (UnityKeyValuePair<string, TALDEVANSerializedScriptableDictionary>)x;
                });
            }
            set {
                if (value == null) {
                    entries = new List<ScriptableDictionaryKvp> ();
                    return;
                }
                entries = value.ConvertAll (x => new ScriptableDictionaryKvp (x.Key, x.Value));
            }
        }

        /// <summary>
        /// Follows the same rules as the ScriptableObject version: null removes an existing key,
        /// non-null replaces it in place, and a missing key is appended.
        /// </summary>
        protected override void SetKeyValuePair (string k, TALDEVANSerializedScriptableDictionary v) 
        {
            int exists = entries.FindIndex(x=>x.Key == k);
            if (exists != -1) {
                if (v == null) {
                    entries.RemoveAt (exists);
                } else {
                    entries [exists] = new ScriptableDictionaryKvp(k, v);
                }
            } else {
                entries.Add (new ScriptableDictionaryKvp(k, v));
            }
        }
    }
    #endregion
}

#region logging
[Serializable]
public class TALDEVANLogMessage
{
    /// <summary>
    /// Holds DateTime.ToBinary output, which DateTime.FromBinary turns back into the local time of
    /// the call.
    /// </summary>
    public long m_timeStamp;
    public string m_channelName;
    public string m_text;
    public TALDEVANLogType m_msgType;
}
[Serializable]
public class TALDEVANLogChannel
{
    public string m_name;
    public Color m_color;
    /// <summary>
    /// Messages in the order they were logged.
    /// </summary>
    public List<TALDEVANLogMessage> m_logMessages = new List<TALDEVANLogMessage>();
}
[Serializable]
public class TALDEVANLogData : ScriptableObject
{
    /// <summary>
    /// Name of the channel that receives a copy of every logged message.
    /// </summary>
    public const string kDefaultChannelName = "ALL";

    public bool m_showInfo = true;
    public bool m_showWarn = true;
    public bool m_showErr = true;

    /// <summary>
    /// Supplies the numbers that GetChannel maps to a color for each new channel other than the
    /// default one.
    /// </summary>
    public TALDEVANRandomSequence m_colorDeck = new TALDEVANRandomSequence(0, 4);

    public List<TALDEVANLogChannel> m_channels = new List<TALDEVANLogChannel>();

    /// <summary>
    /// Creates the default channel up front through GetChannel's find-or-create path.
    /// </summary>
    public TALDEVANLogData()
    {
        GetChannel(kDefaultChannelName);
    }

    //reset the entire log data
    public void Reset()
    {
        // Clearing and then recreating the default channel means "ALL" exists again, white, right
        // after a reset.
        m_channels.Clear();
        GetChannel(kDefaultChannelName);
    }

    //clear all logs for a channel (not including default channel)
    public void Clear(int channelIndex)
    {
        // Out-of-range indices are ignored; valid ones are cleared by name.
        if (channelIndex >= 0 && channelIndex < m_channels.Count)
        {
            Clear(m_channels[channelIndex].m_name);
        }
    }
    public void Clear(string channelName)
    {
        // An unknown name does nothing. The default name wipes every channel through Reset. Any
        // other name empties that channel but keeps it in the list.
        TALDEVANLogChannel logChannel = m_channels.Find((TALDEVANLogChannel channel) => {return channel.m_name == channelName;});
        if (logChannel != null)
        {
            if (logChannel.m_name != kDefaultChannelName)
            {
                logChannel.m_logMessages.Clear();

                // Uses GetChannel instead of Find, so a missing default channel is recreated here.
                TALDEVANLogChannel defaultChannel = GetChannel(kDefaultChannelName);
                // Walks backwards so RemoveAt only shifts entries that have already been checked.
                for (int x = defaultChannel.m_logMessages.Count-1; x >= 0; x--)
                {
                    if (defaultChannel.m_logMessages[x].m_channelName == channelName)
                    {
                        defaultChannel.m_logMessages.RemoveAt(x);
                    }
                }
            }
            else
            {
                Reset();
            }
        }
    }
    //channel management

    public string[] GetChannelNames()
    {
        // With no channels, returns a one-element array, so callers always get at least one entry.
        if (m_channels.Count <= 0) return new string[]{string.Empty};;

        string[] channelNames = new string[m_channels.Count];
        for (int index = 0; index < m_channels.Count; index++)
        {
            channelNames[index] = m_channels[index].m_name;
        }

        return channelNames;
    }
    //channel data retrival--------------
    public TALDEVANLogChannel GetChannel(string channelName)
    {
        // Find-or-create: a new channel is appended to the end, so existing indices stay valid
        // until Reset or a default-channel Clear.
        TALDEVANLogChannel channel = m_channels.Find((TALDEVANLogChannel c) => {return c.m_name == channelName;});
        if (channel == null)
        {
            channel = new TALDEVANLogChannel();
            channel.m_name = channelName;

            if (channelName == kDefaultChannelName)
            {
                channel.m_color = Color.white;
            }
            else
            {
                // Values 0 to 4 select distinct colors, and any other value falls back to green,
                // the same as 4.
                int nextColor = m_colorDeck.GetNext();
                switch (nextColor)
                {
                    case 0:
                        channel.m_color = new Color(1.0f, 0.647f, 0.0f);
                        break;
                    case 1:
                        channel.m_color = new Color(1.0f, 0.714f, 0.757f);
                        break;
                    case 2:
                        channel.m_color = Color.cyan;
                        break;
                    case 3:
                        channel.m_color = Color.magenta;
                        break;
                    case 4:
                        channel.m_color = Color.green;
                        break;
                    default:
                        channel.m_color = Color.green;
                        break;
                }
            }

            m_channels.Add(channel);
        }

        return channel;
    }
    /// <summary>
    /// Creates the channel if needed, then overwrites its color, even for a channel that already
    /// existed.
    /// </summary>
    public TALDEVANLogChannel GetChannel(string channelName, Color color)
    {
        TALDEVANLogChannel channel = GetChannel(channelName);
        channel.m_color = color;
        return channel;
    }
    /// <summary>
    /// Returns null when the index is out of range instead of creating anything.
    /// </summary>
    public TALDEVANLogChannel GetChannel(int channelIndex)
    {
        if (channelIndex >= 0 && channelIndex < m_channels.Count)
        {
            return GetChannel(m_channels[channelIndex].m_name);
        }
        return null;
    }
    /// <summary>
    /// When the index is out of range, it returns null and does not apply the color.
    /// </summary>
    public TALDEVANLogChannel GetChannel(int channelIndex, Color color)
    {
        TALDEVANLogChannel channel = null;
        if (channelIndex >= 0 && channelIndex < m_channels.Count)
        {
            channel = GetChannel(m_channels[channelIndex].m_name);
            channel.m_color = color;
        }
        return channel;
    }
    //log data retrival-----------------
    public string GetChannelLog(string channelName)
    {
        // Uses Find rather than GetChannel, so asking for an unknown channel returns an empty
        // string without creating it. For example, a kInfo message "hi" becomes the line "[kInfo]:
        // hi" followed by a newline; timestamps and channel names are not included.
        StringBuilder logOutput = new StringBuilder();
        TALDEVANLogChannel logChannel = m_channels.Find((TALDEVANLogChannel c) => c.m_name == channelName);
        if (logChannel != null)
        {
            for (int index = 0; index < logChannel.m_logMessages.Count; index++)
            {
                TALDEVANLogMessage message = logChannel.m_logMessages[index];
                logOutput.Append("[" + message.m_msgType + "]: " + message.m_text + "\n");
            }
        }
        return logOutput.ToString();
    }
    public string GetChannelLog(int channelIndex)
    {
        if (channelIndex >= 0 && channelIndex < m_channels.Count)
        {
            return GetChannelLog(m_channels[channelIndex].m_name);
        }
        return string.Empty;
    }
    //color retrival--------------------
    public Color GetChannelColor(string channelName)
    {
        // White is the result for an unknown name, and no channel is created.
        Color c = Color.white;

        TALDEVANLogChannel logChannel = m_channels.Find((TALDEVANLogChannel channel)=>{return channel.m_name == channelName;});
        if (logChannel != null)
        {
            c = logChannel.m_color;
        }

        return c;
    }
    public Color GetChannelColor(int channelIndex)
    {
        // Out-of-range indices give white, matching the unknown-name case.
        if (channelIndex >= 0 && channelIndex<m_channels.Count)
        {
            return GetChannelColor(m_channels[channelIndex].m_name);
        }
        return Color.white;
    }

    /// <summary>
    /// The same message object is added to both lists, so the named channel and "ALL" share one
    /// instance. Example: Log("x", "AI") leaves one entry in "AI" and one in "ALL", both the same
    /// object. Logging directly to "ALL" adds it once.
    /// </summary>
    public void Log(string msg, string channelName = kDefaultChannelName, TALDEVANLogType msgType = TALDEVANLogType.kInfo)
    {
        TALDEVANLogChannel channel = GetChannel(channelName);

        TALDEVANLogMessage logMessage = new TALDEVANLogMessage();
        // Local time, not UTC.
        logMessage.m_timeStamp = DateTime.Now.ToBinary();
        logMessage.m_channelName = channelName;
        logMessage.m_text = msg;
        logMessage.m_msgType = msgType;

        channel.m_logMessages.Add(logMessage);

        if (channelName != kDefaultChannelName)
        {
            channel = GetChannel(kDefaultChannelName);
            channel.m_logMessages.Add(logMessage);
        }
    }
}

namespace VelvaLia.Log
{
    public static class TALDEVANLog
    {
        #region Data--------
        private const string kLogDataAssetPath = "Assets/VelvaLia/Log/";
        private const string kLogDataAssetName = "TALDEVANLogDataAsset.asset";

        /// <summary>
        /// The single shared log for the whole process; it stays null until LoadData or the first
        /// Log call.
        /// </summary>
        private static TALDEVANLogData s_logData;

        public static TALDEVANLogData LogData {
            get {return s_logData;}
        }

        /// <summary>
        /// The data asset under kLogDataAssetPath belongs to the editor; where it is not loaded, the
        /// data is made here.
        /// </summary>
        public static void LoadData()
        {
            // Creates the instance only once, and later calls keep the existing data.
            if (s_logData == null)
            {
                s_logData = ScriptableObject.CreateInstance<TALDEVANLogData>();
            }
        }

        public static void SaveData(){return;}
        #endregion

        #region MainInterface----
        #region logging

        /// <summary>
        /// Starts with an empty handler, so GetInvocationList and the call in Log always have a
        /// delegate to work on, even before any listener is added.
        /// </summary>
        private static event Action s_listener = () => {return;};

        /// <summary>
        /// Delegate equality compares target and method, so registering the same method on the same
        /// object twice is ignored.
        /// </summary>
        public static void AddListener(Action callback)
        {
            if (!s_listener.GetInvocationList().Contains(callback))
            {
                s_listener += callback;
            }
        }
        /// <summary>
        /// Only removes a callback that was registered, using the same equality as AddListener.
        /// </summary>
        public static void RemoveListener(Action callback)
        {
            if (s_listener.GetInvocationList().Contains(callback))
            {
                s_listener -= callback;
            }
        }

        /// <summary>
        /// Creates the data if needed, stores the message, then calls every listener on the calling
        /// thread with no arguments. Listeners must read LogData to see what changed.
        /// </summary>
        public static void Log(string msg, string channel = TALDEVANLogData.kDefaultChannelName, TALDEVANLogType msgType = TALDEVANLogType.kInfo)
        {
            if (s_logData == null)
            {
                LoadData();
            }
            s_logData.Log(msg, channel, msgType);
            s_listener();
        }
        #endregion

        #endregion
    }
}
#endregion
