// Stand-in for Easy Save 3 (ES3, ES3Writer, ES3Type, ES3ArrayType, ES3SerializableSettings,
// ES3Reflection). Files live under Application.persistentDataPath. A format writer deriving from
// ES3Writer (the game's ES3XMLWriter) writes each save; ES3 reads the XML it writes back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using UnityEngine;

[assembly: InternalsVisibleTo("Game")]

public class ES3SerializableSettings
{
    public static ES3SerializableSettings defaultSettings => new ES3SerializableSettings();

    public string path = "SaveFile.es3";
    public ES3.EncryptionType encryptionType = ES3.EncryptionType.None;
    public string encryptionPassword = "password";

    public ES3SerializableSettings() { }
    public ES3SerializableSettings(string path, ES3.EncryptionType encryptionType = ES3.EncryptionType.None)
    {
        this.path = path;
        this.encryptionType = encryptionType;
    }

    public string FullPath => Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);
}

public abstract class ES3Writer : IDisposable
{
    protected internal readonly Stream stream;
    protected internal readonly ES3SerializableSettings settings;

    protected ES3Writer(Stream stream, ES3SerializableSettings settings)
    {
        this.stream = stream;
        this.settings = settings ?? ES3SerializableSettings.defaultSettings;
    }

    /// <summary>
    /// These write hooks have empty bodies in this stub, so a format writer that does not override
    /// one writes nothing for that kind of value. In Easy Save 3 these methods are abstract, and
    /// each format writer supplies them.
    /// </summary>
    internal virtual void WritePrimitive(int value) { }
    internal virtual void WritePrimitive(float value) { }
    internal virtual void WritePrimitive(bool value) { }
    internal virtual void WritePrimitive(char value) { }
    internal virtual void WritePrimitive(decimal value) { }
    internal virtual void WritePrimitive(double value) { }
    internal virtual void WritePrimitive(long value) { }
    internal virtual void WritePrimitive(ulong value) { }
    internal virtual void WritePrimitive(uint value) { }
    internal virtual void WritePrimitive(string value) { }
    internal virtual void WritePrimitive(byte value) { }
    internal virtual void WritePrimitive(sbyte value) { }
    internal virtual void WritePrimitive(short value) { }
    internal virtual void WritePrimitive(ushort value) { }
    internal virtual void WritePrimitive(byte[] value) { }
    internal virtual void WriteRawProperty(string name, byte[] bytes) { }
    internal virtual void StartWriteFile() { }
    internal virtual void EndWriteFile() { }
    internal virtual void StartWriteObject(string name) { }
    internal virtual void EndWriteObject(string name) { }
    internal virtual void StartWriteProperty(string name) { }
    internal virtual void EndWriteProperty(string name) { }
    internal virtual void StartWriteCollection(int length) { }
    internal virtual void EndWriteCollection() { }
    internal virtual void StartWriteCollectionItem(int index) { }
    internal virtual void EndWriteCollectionItem(int index) { }
    internal virtual void StartWriteDictionary(int length) { }
    internal virtual void EndWriteDictionary() { }
    internal virtual void StartWriteDictionaryKey(int index) { }
    internal virtual void EndWriteDictionaryKey(int index) { }
    internal virtual void StartWriteDictionaryValue(int index) { }
    internal virtual void EndWriteDictionaryValue(int index) { }
    internal virtual void WriteNull() { }
    public virtual void Dispose() { }

    public void Write(string key, object value)
    {
        StartWriteProperty(key);
        WriteValue(value);
        EndWriteProperty(key);
    }

    private void WriteValue(object value)
    {
        switch (value)
        {
            case null: WriteNull(); return;
            // A UnityEngine.Object value is written as null in this stub. Easy Save 3 itself can
            // save such objects.
            case UnityEngine.Object _: WriteNull(); return;
            case int v: WritePrimitive(v); return;
            case float v: WritePrimitive(v); return;
            case bool v: WritePrimitive(v); return;
            case char v: WritePrimitive(v); return;
            case decimal v: WritePrimitive(v); return;
            case double v: WritePrimitive(v); return;
            case long v: WritePrimitive(v); return;
            case ulong v: WritePrimitive(v); return;
            case uint v: WritePrimitive(v); return;
            case string v: WritePrimitive(v); return;
            case byte v: WritePrimitive(v); return;
            case sbyte v: WritePrimitive(v); return;
            case short v: WritePrimitive(v); return;
            case ushort v: WritePrimitive(v); return;
            case byte[] v: WritePrimitive(v); return;
            case Enum v: WritePrimitive(Convert.ToInt64(v)); return;
            case DateTime v: WritePrimitive(v.Ticks); return;
            case IDictionary dict:
                StartWriteDictionary(dict.Count);
                int d = 0;
                foreach (DictionaryEntry e in dict)
                {
                    StartWriteDictionaryKey(d); WriteValue(e.Key); EndWriteDictionaryKey(d);
                    StartWriteDictionaryValue(d); WriteValue(e.Value); EndWriteDictionaryValue(d);
                    d++;
                }
                EndWriteDictionary();
                return;
            case ICollection list:
                StartWriteCollection(list.Count);
                int i = 0;
                foreach (object item in list)
                {
                    StartWriteCollectionItem(i); WriteValue(item); EndWriteCollectionItem(i);
                    i++;
                }
                EndWriteCollection();
                return;
        }
        string typeName = value.GetType().AssemblyQualifiedName;
        StartWriteObject(typeName);
        foreach (FieldInfo field in ES3.SerializedFields(value.GetType()))
            Write(field.Name, field.GetValue(value));
        EndWriteObject(typeName);
    }
}

public static class ES3
{
    public enum EncryptionType { None, AES }

    /// <summary>Writes key into the settings' file through the given format writer, keeping the file's other keys.</summary>
    public static void Save(string key, object value, ES3Writer writer)
    {
        Dictionary<string, XElement> others = ReadProperties(writer.settings);
        others.Remove(key);
        writer.StartWriteFile();
        foreach (var p in others)
            writer.WriteRawProperty(p.Key, Encoding.UTF8.GetBytes(string.Concat(p.Value.Nodes().Select(n => n.ToString(SaveOptions.DisableFormatting)))));
        writer.Write(key, value);
        writer.EndWriteFile();
        writer.Dispose();
        WriteFile(writer.settings, ((MemoryStream)writer.stream).ToArray());
    }

    public static T Load<T>(string key, T defaultValue, ES3SerializableSettings settings)
    {
        return ReadProperties(settings).TryGetValue(key, out XElement node) ? (T)ReadValue(node, typeof(T)) : defaultValue;
    }

    public static bool KeyExists(string key, ES3SerializableSettings settings) => ReadProperties(settings).ContainsKey(key);
    public static bool FileExists(ES3SerializableSettings settings) => File.Exists(settings.FullPath);
    public static void DeleteFile(ES3SerializableSettings settings) => File.Delete(settings.FullPath);

    internal static IEnumerable<FieldInfo> SerializedFields(Type type) =>
        type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType));

    private static Dictionary<string, XElement> ReadProperties(ES3SerializableSettings settings)
    {
        var result = new Dictionary<string, XElement>();
        if (!File.Exists(settings.FullPath)) return result;
        byte[] bytes = File.ReadAllBytes(settings.FullPath);
        if (settings.encryptionType == EncryptionType.AES) bytes = Crypt(bytes, settings.encryptionPassword, false);
        // This stub reads only XML whose root's child elements each carry a name attribute. Easy
        // Save 3 stores JSON by default, so the files it writes with its default format cannot be
        // read here.
        foreach (XElement p in XDocument.Parse(Encoding.UTF8.GetString(bytes), LoadOptions.PreserveWhitespace).Root.Elements())
            result[(string)p.Attribute("name")] = p;
        return result;
    }

    private static void WriteFile(ES3SerializableSettings settings, byte[] bytes)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(settings.FullPath));
        if (settings.encryptionType == EncryptionType.AES) bytes = Crypt(bytes, settings.encryptionPassword, true);
        File.WriteAllBytes(settings.FullPath, bytes);
    }

    private static byte[] Crypt(byte[] bytes, string password, bool encrypt)
    {
        using Aes aes = Aes.Create();
        byte[] salt = Encoding.UTF8.GetBytes("es3-stand-in");
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 32);
        aes.IV = new byte[16];
        using ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
        return t.TransformFinalBlock(bytes, 0, bytes.Length);
    }

    private static object ReadValue(XElement node, Type type)
    {
        XElement child = node.Elements().FirstOrDefault();
        if (child != null && child.Name == "null") return null;
        if (type == typeof(string)) return node.Value;
        if (type == typeof(byte[])) return Convert.FromBase64String(node.Value);
        if (type == typeof(DateTime)) return new DateTime(long.Parse(node.Value, CultureInfo.InvariantCulture));
        if (type.IsEnum) return Enum.ToObject(type, long.Parse(node.Value, CultureInfo.InvariantCulture));
        if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(node.Value, type, CultureInfo.InvariantCulture);
        if (child == null) return null;
        if (child.Name == "dictionary")
        {
            Type[] args = type.GetGenericArguments();
            var dict = (IDictionary)Activator.CreateInstance(type);
            var keys = child.Elements("key").ToList();
            var values = child.Elements("value").ToList();
            for (int i = 0; i < keys.Count; i++) dict[ReadValue(keys[i], args[0])] = ReadValue(values[i], args[1]);
            return dict;
        }
        if (child.Name == "collection")
        {
            Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            var items = child.Elements("item").Select(e => ReadValue(e, itemType)).ToList();
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(itemType, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items) list.Add(item);
            return list;
        }
        Type actual = Type.GetType((string)child.Attribute("type") ?? "") ?? type;
        object obj = Activator.CreateInstance(actual, true);
        var props = child.Elements("property").ToDictionary(e => (string)e.Attribute("name"));
        foreach (FieldInfo field in SerializedFields(actual))
            if (props.TryGetValue(field.Name, out XElement p)) field.SetValue(obj, ReadValue(p, field.FieldType));
        return obj;
    }
}

namespace ES3Types
{
    /// <summary>
    /// This stub keeps only the handled type. Easy Save 3's ES3Type also declares the methods that
    /// write and read values of that type.
    /// </summary>
    public abstract class ES3Type
    {
        public Type type;
    }

    public abstract class ES3ArrayType : ES3Type
    {
    }
}

namespace ES3Internal
{
    public static class ES3Reflection
    {
        public struct ES3ReflectedMember
        {
            public string Name;
            public Type MemberType;
            public bool isPublic;
        }
    }
}
