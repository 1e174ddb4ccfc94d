/*
 * ES3ArrayType subclass with one static ES3Type Instance field, shared by every user.
 */
using UnityEngine;
namespace ES3Types
{
	public class ES3Type_ShaderArray : ES3ArrayType
	{
		public static ES3Type Instance;
	}
}
