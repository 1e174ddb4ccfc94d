/*
 * Eight integer width and sign choices, widest first, numbered zero through seven.
 */
using System;
namespace DalroNix
{
	public enum IntegerSize
	{
		UInt64,
		Int64,
		UInt32,
		Int32,
		UInt16,
		Int16,
		UInt8,
		Int8
	}
}
