/*
 * Saves and loads objects as binary files under Application.persistentDataPath, using
 * BinaryFormatter with the filename appended after a slash. ReadData casts whatever it
 * deserializes to T, so a file should be read back with the same type it was written as.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using VelvaLia.Factory.Api;

namespace VelvaLia.Util.Impl {
    public class TALDEVANDataWriter : MonoBehaviour {

        public void ReadData<T>(string filename, out T data) where T : new() {
            if (File.Exists(Application.persistentDataPath + "/" + filename)) {
                BinaryFormatter bf = new BinaryFormatter();
                using (FileStream file = File.Open(Application.persistentDataPath + "/" + filename, FileMode.Open)) {
                    // If the file holds an object of another type, this cast throws
                    // InvalidCastException.
                    data = (T)bf.Deserialize(file);
                }
            } else {
                // With no file, a reference type gets a new T(), while a value type gets its
                // default; for example, int gives 0.
                data = default(T) == null ? new T() : default(T);
            }
        }


        /// <summary>
        /// Serializes any Serializable object to a file in the PersistentDataPath.
        /// </summary>
        /// <param name="data">Data to be serialized.</param>
        /// <param name="fileName">Name of the output file.</param>
        /// <typeparam name="T">Type of the data being serialized.</typeparam>
        public void WriteData<T>(T data, string fileName) {
            // This checks the runtime type. A null data argument throws NullReferenceException
            // here, before any file is touched.
            if (!data.GetType().IsSerializable) {
                throw new ArgumentException("Data is not Serializable.");
            }

            try {
                BinaryFormatter bf = new BinaryFormatter();
                using (FileStream s = File.Create(Application.persistentDataPath + "/" + fileName)) {
                    bf.Serialize(s, data);
                }
            } catch (Exception e) {
                // Any failure while creating the file or serializing is rethrown as an
                // IOException, with the original exception kept as its inner exception.
                throw new IOException("Data could not be written to " + fileName + ".", e);
            }
        }
    }
}
