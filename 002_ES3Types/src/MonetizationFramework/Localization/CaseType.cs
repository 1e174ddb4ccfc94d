/*
 * Three text case choices stored as short; Original is zero, the default.
 */
namespace MonetizationFramework.Localization
{
	public enum CaseType : short
	{
		Original,
		Upper,
		Lower
	}
}
