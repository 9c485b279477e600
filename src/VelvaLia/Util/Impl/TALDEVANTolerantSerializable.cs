using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Specialized;

namespace VelvaLia.Util.Impl
{
    /// <summary>
    /// Class which implements ISerializable that keeps missing properties from causing deserialization
    /// problems when extending a serializable class.
    /// 
    /// Make sure to add a defintion for the call to the base constructor with the
    /// serialization info and context as parameters and call it from the derived class:
    /// future-proofing.
    /// </summary>
    [System.Serializable]
    public class TALDEVANTolerantSerializable : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// A dictionary of extended serializable m_properties and their values.
        /// </summary>
        protected Dictionary<string, object> properties;

        /// <summary>
        /// A dictionary of default value functions that return true if valid. Used in FixInvalidAll(),
        /// if any of these value functions asserts false.
        /// </summary>
        protected OrderedDictionary validators;

        /// <summary>
        /// A dictionary of fixing functions which will fix a value to an appropriate default
        /// if returning false.
        /// </summary>
        protected OrderedDictionary fixers;

        public TALDEVANTolerantSerializable()
        {
            properties = new Dictionary<string, object>();
            validators = new System.Collections.Specialized.OrderedDictionary();
            fixers = new System.Collections.Specialized.OrderedDictionary();
        }

        /// <summary>
        /// Constructor used for deserialization.
        /// Derived class should add this constructor definition, and call base.ctor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TALDEVANTolerantSerializable(SerializationInfo info, StreamingContext context)
        {
            // Only a stored "properties" entry is read; any other stored names are ignored, so
            // extra or missing fields do not throw.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "properties":
                        properties = (Dictionary<string, object>)info.GetValue("properties", typeof(Dictionary<string, object>));
                        break;
                }
            }

            // Data saved without properties still yields a usable, empty dictionary.
            if (properties == null)
            {
                properties = new Dictionary<string, object>();
            }

            // Delegates are not serialized, so validators and fixers start empty after load and
            // must be registered again.
            validators = new System.Collections.Specialized.OrderedDictionary();
            fixers = new System.Collections.Specialized.OrderedDictionary();
        }

        /// <summary>
        /// Serialization: Required to be implemented if ISerializable is implemented.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("properties", properties);
        }

        /// <summary>
        /// Add validator for easier property validation and fixing.
        /// </summary>
        /// <param name="m_property"></param>
        /// <param name="func"></param>
        protected void AddValidator(string m_property, System.Func<bool> func)
        {
            // Indexer assignment replaces any earlier validator for the same property.
            validators[m_property] = func;
        }

        /// <summary>
        /// Remove validator.
        /// </summary>
        /// <param name="m_property"></param>
        protected void RemoveValidator(string m_property)
        {
            validators.Remove(m_property);
        }

        /// <summary>
        /// Add fix delegate. Should call a function to reset value to appropriate default if function returns
        /// false from validator.
        /// </summary>
        /// <param name="m_property"></param>
        /// <param name="func"></param>
        protected void AddFixer(string m_property, System.Action func)
        {
            fixers[m_property] = func;
        }

        /// <summary>
        /// Remove fixer for specified property.
        /// </summary>
        /// <param name="m_property"></param>
        protected void RemoveFixer(string m_property)
        {
            fixers.Remove(m_property);
        }

        /// <summary>
        /// Remove all properties whose keys are not in 'expectedKeys'
        /// </summary>
        /// <param name="expectedKeys"></param>
        public void Trim(List<string> expectedKeys)
        {
            // Iterates over a copy of the keys because removing from a dictionary during
            // enumeration throws.
            foreach (string key in new List<string>(properties.Keys))
            {
                if (!expectedKeys.Contains(key))
                {
                    properties.Remove(key);
                }
            }
        }

        /// <summary>
        /// Validate all properties.
        /// </summary>
        protected virtual bool ValidateAll()
        {
            // Stops at the first failing validator; true when there are no validators.
            return validators.Values.Cast<System.Func<bool>>().All(func => func());
        }

        /// <summary>
        /// Fixes any values that return false in the validator by calling their respective delegate.
        /// </summary>
        protected virtual void FixInvalidAll()
        {
            // Runs in registration order. Every validator must have a fixer under the same key, or
            // the cast of a missing entry gives null and the call throws.
            foreach (DictionaryEntry _v in this.validators)
            {
                if (!(_v.Value as System.Func<bool>)())
                {
                    (this.fixers[_v.Key] as System.Action)();
                }
            }
        }
    }
}
