/*
 * Exercises TALDEVANDataWriter's file round trip and the validation hooks of
 * TALDEVANTolerantSerializable through a small Profile subclass. Profile registers one validator
 * and one fixer for coins, and exposes the protected dictionary and FixInvalidAll. Files live
 * under Application.persistentDataPath and are deleted first, so an earlier run cannot change the
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using VelvaLia.Util.Impl;
using Xunit;

// The data writer and the tolerant serializable.
public class DataWriterTests : SceneTest
{
    [Serializable]
    public class Profile : TALDEVANTolerantSerializable
    {
        public Profile()
        {
            // Coins are invalid when negative; the fixer replaces an invalid value with zero.
            AddValidator("coins", () => (int)properties["coins"] >= 0);
            AddFixer("coins", () => properties["coins"] = 0);
        }

        /// <summary>
        /// Serialization constructor through which the reader rebuilds a Profile from stored data.
        /// </summary>
        protected Profile(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public Dictionary<string, object> Properties { get { return properties; } }

        public void Fix() { FixInvalidAll(); }
    }

    [Fact]
    public void ProfileIsTrimmedFixedAndSurvivesARoundTripAndAMissingFileGivesANewOne()
    {
        TALDEVANDataWriter writer = new GameObject("Writer").AddComponent<TALDEVANDataWriter>();
        File.Delete(Application.persistentDataPath + "/missing.dat");
        Profile profile = new Profile();
        profile.Properties["coins"] = -5;
        profile.Properties["name"] = "Sid";
        profile.Properties["retired"] = true;

        // Trim keeps only the listed keys, so retired is dropped and two properties remain.
        profile.Trim(new List<string> { "coins", "name" });
        profile.Fix();
        writer.WriteData(profile, "profile.dat");
        writer.ReadData("profile.dat", out Profile read);
        // Reading a file that does not exist yields a new, empty profile rather than an exception.
        writer.ReadData("missing.dat", out Profile fresh);

        Assert.Equal(2, read.Properties.Count);
        Assert.Equal(0, read.Properties["coins"]);
        Assert.Equal("Sid", read.Properties["name"]);
        Assert.Empty(fresh.Properties);
    }

    [Fact]
    public void WritingAnUnserializableTypeOrToAMissingFolderThrows()
    {
        TALDEVANDataWriter writer = new GameObject("Writer").AddComponent<TALDEVANDataWriter>();
        string path = Application.persistentDataPath + "/object.dat";
        File.Delete(path);

        // A GameObject is not serializable; the writer throws ArgumentException and leaves no file
        // behind.
        Assert.Throws<ArgumentException>(() => writer.WriteData(writer.gameObject, "object.dat"));
        Assert.False(File.Exists(path));
        // Writing into a folder that does not exist throws IOException.
        Assert.Throws<IOException>(() => writer.WriteData(new Profile(), "missing/profile.dat"));
    }
}
