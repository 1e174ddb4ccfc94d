/*
 * Six value kinds from Object to Null; an unset field reads as Object.
 */
using System;
namespace DalroNix
{
	public enum JObjectKind
	{
		Object,
		Array,
		String,
		Number,
		Boolean,
		Null
	}
}
