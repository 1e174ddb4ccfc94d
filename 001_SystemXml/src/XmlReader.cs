/*
 * Declares the abstract XmlReader with three static bitmaps over XmlNodeType values: each mask
 * sets bit n for the node type whose value is n, so one shift and AND tests whether a type is in
 * the set.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace System.Xml {
	// The class to read XML infoset as defined in XQuery/XPath Data Model
	// (http://www.w3.org/TR/query-datamodel/)
	[DebuggerDisplayAttribute ("{ThisName}")]
	[DefaultMember ("Item")]
	public abstract class XmlReader
	{
		/// <summary>
		/// Four textual kinds only: text, CDATA and both whitespace kinds. Elements and attributes
		/// are left out.
		/// </summary>
		private static uint IsTextualNodeBitmap =
			(uint) ((1 << (int)XmlNodeType.Text)
			| (1 << (int)XmlNodeType.SignificantWhitespace)
			| (1 << (int)XmlNodeType.Whitespace)
			| (1 << (int)XmlNodeType.CDATA));


		/// <summary>
		/// Nine kinds, a superset of the textual mask that adds attributes, elements, entity
		/// references, entity ends and processing instructions.
		/// </summary>
		private static uint CanReadContentAsBitmap =
			(uint) ((1 << (int)XmlNodeType.Attribute)
			| (1 << (int)XmlNodeType.CDATA)
			| (1 << (int)XmlNodeType.Element)
			| (1 << (int)XmlNodeType.EndEntity)
			| (1 << (int)XmlNodeType.EntityReference)
			| (1 << (int)XmlNodeType.ProcessingInstruction)
			| (1 << (int)XmlNodeType.SignificantWhitespace)
			| (1 << (int)XmlNodeType.Text)
			| (1 << (int)XmlNodeType.Whitespace));

		/// <summary>
		/// Comments, document types and XML declarations are in, while elements and entity
		/// references are not. Every shifted node-type value stays below 32, so the uint cast keeps
		/// each bit.
		/// </summary>
		private static uint HasValueBitmap =
			(uint) ((1 << (int)XmlNodeType.Attribute)
			| (1 << (int)XmlNodeType.CDATA)
			| (1 << (int)XmlNodeType.Comment)
			| (1 << (int)XmlNodeType.DocumentType)
			| (1 << (int)XmlNodeType.ProcessingInstruction)
			| (1 << (int)XmlNodeType.SignificantWhitespace)
			| (1 << (int)XmlNodeType.Text)
			| (1 << (int)XmlNodeType.Whitespace)
			| (1 << (int)XmlNodeType.XmlDeclaration));
	}
}
