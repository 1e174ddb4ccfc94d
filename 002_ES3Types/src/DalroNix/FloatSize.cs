/*
 * Two float width choices; Double is zero, so an unset field means Double.
 */
using System;
namespace DalroNix
{
	public enum FloatSize
	{
		Double,
		Single
	}
}
