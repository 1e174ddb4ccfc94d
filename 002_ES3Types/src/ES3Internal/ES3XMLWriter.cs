using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ES3Internal
{
	/// <summary>
	/// XML counterpart of ES3Writer. Being internal, only code in this assembly can reach it,
	/// through the ES3Writer overrides and the one protected overload.
	/// </summary>
	internal class ES3XMLWriter : ES3Writer
	{
		internal StreamWriter baseWriter;

		/// <summary>
		/// One overload per primitive type lets each call bind to the exact type at compile time,
		/// so the value is never boxed to object.
		/// </summary>
		internal override void WritePrimitive(int value){}
		internal override void WritePrimitive(float value){}
		internal override void WritePrimitive(bool value){}
		internal override void WritePrimitive(char value){}
		internal override void WritePrimitive(decimal value){}
		internal override void WritePrimitive(double value){}
		internal override void WritePrimitive(long value){}
		internal override void WritePrimitive(ulong value){}
		internal override void WritePrimitive(uint value){}
		internal override void WritePrimitive(string value){}
		internal override void WritePrimitive(byte value){}
		internal override void WritePrimitive(sbyte value){}
		internal override void WritePrimitive(short value){}
		internal override void WritePrimitive(ushort value){}
		internal override void WritePrimitive(byte[] value){}
		internal override void WriteRawProperty(string name, byte[] bytes){}
		#region Implementation

		internal override void StartWriteFile(){}
		internal override void EndWriteFile(){}

			/**
			 * Start/EndWrite Object/Properties and Start/EndWriteProperty overrides
			 **/

			internal override void StartWriteObject(string name){}
			internal override void EndWriteObject(string name){}

			internal override void StartWriteProperty(string name ){}

		/// <summary>
		/// Callers may omit attributes. [Optional] without a default value passes default, so null
		/// here means no attributes were given.
		/// </summary>
		protected void StartWriteProperty(string name, [Optional] ICollection<KeyValuePair<string, object>> attributes){}

		internal override void EndWriteProperty(string name){}

			/**
			 * Collection methods
			 **/
			
			internal override void StartWriteCollection(int length){}
			internal override void EndWriteCollection(){}

			internal override void StartWriteCollectionItem(int index){}
			internal override void EndWriteCollectionItem(int index){}

			/**
			 * Dictionary methods
			 **/
			internal override void StartWriteDictionary(int length){}
			internal override void EndWriteDictionary(){}

			internal override void StartWriteDictionaryKey(int index){}
			internal override void EndWriteDictionaryKey(int index){}

			internal override void StartWriteDictionaryValue(int index){}
			internal override void EndWriteDictionaryValue(int index){}

			internal override void WriteNull(){}

			/**
			 * Dispose methods
			 **/
			
			public override void Dispose(){}
		#endregion
	}
}
