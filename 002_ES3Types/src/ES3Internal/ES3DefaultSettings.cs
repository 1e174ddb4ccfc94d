/*
 * A component that holds serializable settings, initialised from the defaults, and two flags: one
 * for adding the manager automatically and one for updating references.
 */
using UnityEngine;

namespace ES3Internal
{
	public class ES3DefaultSettings : MonoBehaviour
	{
		[SerializeField]
		public ES3SerializableSettings settings = ES3SerializableSettings.defaultSettings;
		public bool addMgrToSceneAutomatically = false;
		public bool autoUpdateReferences = true;
	}
}
