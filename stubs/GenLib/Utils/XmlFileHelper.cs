// Stand-in for GenLib's file helpers (GenLib can't be had here).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace GenLib.Utils
{
    public static class XmlFileHelper
    {
        /// <summary>
        /// Reads an object from an XML file; null when the file does not exist.
        /// </summary>
        public static T LoadFromXml<T>(string path) where T : class
        {
            if (!File.Exists(path))
                return null;
            return Deserialize<T>(File.ReadAllBytes(path));
        }

        public static void SaveToXml<T>(string path, T obj)
        {
            File.WriteAllBytes(path, Serialize(obj));
        }

        /// <summary>
        /// Reads an object from an XML file encrypted for the current user; null when the file does not exist.
        /// </summary>
        public static T LoadFromXmlEncrypted<T>(string path) where T : class
        {
            if (!File.Exists(path))
                return null;
            return Deserialize<T>(ProtectedData.Unprotect(File.ReadAllBytes(path), null, DataProtectionScope.CurrentUser));
        }

        public static void SaveToXmlEncrypted<T>(string path, T obj)
        {
            File.WriteAllBytes(path, ProtectedData.Protect(Serialize(obj), null, DataProtectionScope.CurrentUser));
        }

        private static byte[] Serialize<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                new XmlSerializer(typeof(T)).Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        private static T Deserialize<T>(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(ms);
            }
        }
    }

    public static class General
    {
        /// <summary>
        /// Deep copy of a serializable object.
        /// </summary>
        public static T CopyFrom<T>(T source)
        {
            if (source == null)
                return default(T);

            var formatter = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, source);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Copies the value of every field of the source into the target.
        /// </summary>
        public static void OverwriteFieldValues<T>(T source, T target)
        {
            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(target, field.GetValue(source));
                }
            }
        }
    }
}
