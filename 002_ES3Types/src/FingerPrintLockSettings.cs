/*
 * Holds the per-level settings for the fingerprint lock; NumbersCount sets both the code length
 * and the number of hint slots.
 */
using System;

[Il2CppDummyDll.TokenAttribute(Token = "0x20001EB")]
[Serializable]
public class FingerPrintLockSettings : BaseLockSettings
{
	[Il2CppDummyDll.TokenAttribute(Token = "0x400074A")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
	public int NumbersCount;

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C91")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x824ADC", Offset = "0x824ADC", VA = "0x824ADC")]
	public FingerPrintLockSettings()
	{
	}
}
