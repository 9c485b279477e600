using System;

namespace VelvaLia.Extentions
{
    /// <summary>
    /// The plainest serialized dictionary: strings to strings.
    /// </summary>
    [Serializable]
    public class TALDEVANSerializedDictionary :
        TALDEVANSerializedDictionaryTemplate<string, KvpTemplate<string>>
    {
        protected override Func<string, string, KvpTemplate<string>> KVTConstructor {
            get { return (k, v) => new KvpTemplate<string> (k, v); }
        }
    }
}
