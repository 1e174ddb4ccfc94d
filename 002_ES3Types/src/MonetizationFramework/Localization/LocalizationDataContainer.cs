/*
 * Serializable wrapper whose only member is a list of LocalizationData entries.
 */
using System;
using System.Collections.Generic;
namespace MonetizationFramework.Localization
{
	[Serializable]
	public class LocalizationDataContainer
	{
		public List<LocalizationData> localizations;
	}
}
