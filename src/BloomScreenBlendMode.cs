/*
 * Serializable enum choosing between Screen (0) and Add (1) blending.
 */
using System;
using Boo.Lang;

[Serializable]
public enum BloomScreenBlendMode
{
	Screen = 0,
	Add = 1
}
