/*
 * Resolution values start at 2: High 2, Medium 3, Low 4.
 */
using System;
using Boo.Lang;

[Serializable]
public enum DofResolution
{
	High = 2,
	Medium = 3,
	Low = 4
}
