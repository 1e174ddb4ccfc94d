/*
 * Describes one member: its name, its type, whether it is a property, and its reflection data.
 */
using System;

namespace ES3Internal
{
	public class ES3Member
	{
        public string name;
		public Type type;
		public bool isProperty;
		public ES3Reflection.ES3ReflectedMember reflectedMember;
        public bool useReflection;
    }
}
