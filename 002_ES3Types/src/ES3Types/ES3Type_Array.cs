/*
 * Declares fifteen array type classes for Unity and system element types. Each derives from
 * ES3ArrayType and adds only a public static Instance field that starts as null.
 */
using UnityEngine;

namespace ES3Types
{
	public class ES3Type_AudioClipArray : ES3ArrayType
	{
		/// <summary>
		/// Nothing in these classes assigns Instance, so it stays null unless other code sets it.
		/// Readers must check for null before using it.
		/// </summary>
		public static ES3Type Instance = null;
	}

	public class ES3Type_BoneWeightArray : ES3ArrayType
	{
		/// <summary>
		/// Static fields belong to the class that declares them, so each class here has its own
		/// Instance. Setting one leaves all the others unchanged.
		/// </summary>
		public static ES3Type Instance = null;
	}

	public class ES3Type_BoundsArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_Color32Array : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_ColorArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_DateTimeArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_FlareArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_FontArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_GameObjectArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_GradientAlphaKeyArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_GradientColorKeyArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_IntPtrArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_KeyframeArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_MaterialArray : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}

	public class ES3Type_Matrix4x4Array : ES3ArrayType
	{
		public static ES3Type Instance = null;
	}
}
