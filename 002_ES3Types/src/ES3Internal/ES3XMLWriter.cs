/*
 * Writes save data as XML text straight into a StreamWriter over the given stream. StartWriteFile
 * opens <es3> and EndWriteFile closes it. Objects, properties, collections, dictionary keys and
 * values each get a start tag and a fixed end tag, with primitives written as element text between
 * them. Numbers use the invariant culture, text and attribute values are XML-escaped, and byte
 * arrays become Base64. Nothing checks tag balance, so each Start call needs its End call in
 * order. Dispose only flushes baseWriter without disposing it, so the stream is not closed here
 * but must be flushed for the text to reach it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ES3Internal
{
	internal class ES3XMLWriter : ES3Writer
	{
		internal StreamWriter baseWriter;

		internal ES3XMLWriter(Stream stream, ES3SerializableSettings settings) : base(stream, settings)
		{
			baseWriter = new StreamWriter(stream);
		}

		/// <summary>
		/// Invariant culture keeps the digits free of culture-specific signs and separators,
		/// whatever the device culture.
		/// </summary>
		internal override void WritePrimitive(int value){ baseWriter.Write(value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		/// <summary>
		/// "R" is the round-trip format, so a float read back parses to the same value. Invariant
		/// culture keeps '.' as the separator, so 1.5f writes "1.5" even under a comma-decimal
		/// culture.
		/// </summary>
		internal override void WritePrimitive(float value){ baseWriter.Write(value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		/// <summary>
		/// bool.ToString gives the capitalised "True" or "False".
		/// </summary>
		internal override void WritePrimitive(bool value){ baseWriter.Write(value.ToString()); }
		/// <summary>
		/// Routed through the string overload so a character such as '&lt;' is escaped to
		/// "&amp;lt;".
		/// </summary>
		internal override void WritePrimitive(char value){ WritePrimitive(value.ToString()); }
		internal override void WritePrimitive(decimal value){ baseWriter.Write(value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		internal override void WritePrimitive(double value){ baseWriter.Write(value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		internal override void WritePrimitive(long value){ baseWriter.Write(value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		internal override void WritePrimitive(ulong value){ baseWriter.Write(value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		internal override void WritePrimitive(uint value){ baseWriter.Write(value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		/// <summary>
		/// SecurityElement.Escape turns &lt;, &gt;, &amp;, " and ' into entities, so a&lt;b is
		/// written as a&amp;lt;b.
		/// </summary>
		internal override void WritePrimitive(string value){ baseWriter.Write(System.Security.SecurityElement.Escape(value)); }
		/// <summary>
		/// Small integer types widen to int and share its invariant formatting; for example,
		/// (sbyte)-5 writes -5.
		/// </summary>
		internal override void WritePrimitive(byte value){ WritePrimitive((int)value); }
		internal override void WritePrimitive(sbyte value){ WritePrimitive((int)value); }
		internal override void WritePrimitive(short value){ WritePrimitive((int)value); }
		internal override void WritePrimitive(ushort value){ WritePrimitive((int)value); }
		/// <summary>
		/// Base64 keeps arbitrary bytes legal inside element text; every three bytes become four
		/// characters.
		/// </summary>
		internal override void WritePrimitive(byte[] value){ baseWriter.Write(Convert.ToBase64String(value)); }
		/// <summary>
		/// The bytes are decoded as UTF-8 and written unescaped inside a property tag, so they must
		/// already be valid XML content.
		/// </summary>
		internal override void WriteRawProperty(string name, byte[] bytes){ StartWriteProperty(name); baseWriter.Write(System.Text.Encoding.UTF8.GetString(bytes)); EndWriteProperty(name); }
		#region Implementation

		internal override void StartWriteFile(){ baseWriter.Write("<es3>"); }
		internal override void EndWriteFile(){ baseWriter.Write("</es3>"); }

			/**
			 * Start/EndWrite Object/Properties and Start/EndWriteProperty overrides
			 **/

			internal override void StartWriteObject(string name){ baseWriter.Write("<object type=\"" + System.Security.SecurityElement.Escape(name) + "\">"); }
			/// <summary>
			/// The type name in the matching start tag is escaped because it sits inside a quoted
			/// attribute. The end tag ignores its argument.
			/// </summary>
			internal override void EndWriteObject(string name){ baseWriter.Write("</object>"); }

			internal override void StartWriteProperty(string name ){ StartWriteProperty(name, null); }

		/// <summary>
		/// Each attribute is appended as key="value" after the name attribute. The value goes
		/// through Convert.ToString and then Escape, so a null value yields an empty string.
		/// </summary>
		protected void StartWriteProperty(string name, [Optional] ICollection<KeyValuePair<string, object>> attributes)
		{
			baseWriter.Write("<property name=\"" + System.Security.SecurityElement.Escape(name) + "\"");
			if (attributes != null)
				foreach (var attribute in attributes)
					baseWriter.Write(" " + attribute.Key + "=\"" + System.Security.SecurityElement.Escape(Convert.ToString(attribute.Value)) + "\"");
			baseWriter.Write(">");
		}

		internal override void EndWriteProperty(string name){ baseWriter.Write("</property>"); }

			/**
			 * Collection methods
			 **/
			
			internal override void StartWriteCollection(int length){ baseWriter.Write("<collection length=\"" + length + "\">"); }
			internal override void EndWriteCollection(){ baseWriter.Write("</collection>"); }

			/// <summary>
			/// Items follow a &lt;collection length="n"&gt; start tag, and each item carries its
			/// index, so item 0 opens as &lt;item index="0"&gt;.
			/// </summary>
			internal override void StartWriteCollectionItem(int index){ baseWriter.Write("<item index=\"" + index + "\">"); }
			internal override void EndWriteCollectionItem(int index){ baseWriter.Write("</item>"); }

			/**
			 * Dictionary methods
			 **/
			internal override void StartWriteDictionary(int length){ baseWriter.Write("<dictionary length=\"" + length + "\">"); }
			internal override void EndWriteDictionary(){ baseWriter.Write("</dictionary>"); }

			/// <summary>
			/// A key and its value share one index, so entry 2 pairs &lt;key index="2"&gt; with
			/// &lt;value index="2"&gt;, inside a &lt;dictionary length="n"&gt; tag.
			/// </summary>
			internal override void StartWriteDictionaryKey(int index){ baseWriter.Write("<key index=\"" + index + "\">"); }
			internal override void EndWriteDictionaryKey(int index){ baseWriter.Write("</key>"); }

			internal override void StartWriteDictionaryValue(int index){ baseWriter.Write("<value index=\"" + index + "\">"); }
			internal override void EndWriteDictionaryValue(int index){ baseWriter.Write("</value>"); }

			/// <summary>
			/// Self-closing, so a null needs no matching End call.
			/// </summary>
			internal override void WriteNull(){ baseWriter.Write("<null/>"); }

			/**
			 * Dispose methods
			 **/
			
			public override void Dispose(){ baseWriter.Flush(); }
		#endregion
	}
}
