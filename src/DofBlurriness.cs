/*
 * Blurriness levels use powers of two: 1, 2 and 4.
 */
using System;
using Boo.Lang;

[Serializable]
public enum DofBlurriness
{
	Low = 1,
	High = 2,
	VeryHigh = 4
}
