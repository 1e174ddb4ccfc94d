namespace MonetizationFramework.Localization
{
	/// <summary>
	/// Applies a CaseType to a translated string; Original returns it unchanged.
	/// </summary>
	public static class TextCaseController
	{
		public static string GetStringWithCase(string text, CaseType caseType)
		{
			switch (caseType)
			{
				case CaseType.Upper:
					return text.ToUpper();
				case CaseType.Lower:
					return text.ToLower();
				default:
					return text;
			}
		}
	}
}
