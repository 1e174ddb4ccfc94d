/*
 * A class-only attribute that keeps the member names passed to its params constructor as a
 * readonly array.
 */
using System;

namespace ES3Types 
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ES3PropertiesAttribute : Attribute
	{
		public readonly string[] members;

		public ES3PropertiesAttribute(params string[] members)
		{
			this.members = members;
		}
    }
}
