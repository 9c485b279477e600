using System.Text;

namespace Wellezo.Core.JsonUtil
{
    /// <summary> The most basic, non-abstracted, form of JSON serialization.
    /// Implementations of this class serialize low-level JSON constructs into their respective (JSON-specified) data format.
    /// Applications that don't expect to change the low-level output format
    /// should use the JsonPutter wrapper class.
    /// **/
    public interface IJsonWriter 
    {
        // Values put into a JSON array:
        void WriteNull();
        /// <summary>
        /// Write overloads emit a bare value. They belong inside an open array, where no key
        /// precedes them.
        /// </summary>
        void Write(bool b);
        void Write(int i);
        void Write(long l);
        void Write(float f);
        void Write(double d);
        void Write(string str);
        /// <summary>
        /// WriteSerialized inserts text that is already JSON, with no escaping. The caller must
        /// pass a well-formed JSON value.
        /// </summary>
        void WriteSerialized(string str);
        /// <summary>
        /// The validate flag defaults to true, so callers opt out of checking explicitly.
        /// </summary>
        void WriteSerialized(StringBuilder sb, bool validate = true);
        
        // Values by key:
        void PutNull(string key);
        /// <summary>
        /// Put overloads pair a key with a value in one call, for use inside an open object.
        /// </summary>
        void Put(string key, bool b);
        void Put(string key, int i);
        void Put(string key, long l);
        void Put(string key, float f);
        void Put(string key, double d);
        void Put(string key, string str);
        /// <summary>
        /// PutSerialized takes already-serialized JSON for the value, like WriteSerialized. Only
        /// the key is handled by the writer.
        /// </summary>
        void PutSerialized(string key, string str);

        ///<summary>Begin an array. Valid only outside an enclosing object or array.</summary>
        void ArrayBegin(int length = 0);

        ///<summary>End an array. Valid only inside an enclosing array.</summary>
        void ArrayEnd();

        ///<summary>Begin an object. Valid only outside an enclosing object or array.</summary>
        void ObjectBegin(int length = 0);

        ///<summary>End an object. Valid only inside an enclosing object keyslot.</summary>
        void ObjectEnd();

        ///<summary>Announce an object key. Valid only inside an enclosing object keyslot.</summary>
        void ObjectKey(string str);
    }
}
