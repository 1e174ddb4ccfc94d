/*
 * Six field kinds; None is zero, so an unset field means None.
 */
using System;
namespace Marketing
{
	public enum FeatureType
	{
		None,
		Toggle,
		IntField,
		FloatField,
		StringField,
		Enum
	}
}
