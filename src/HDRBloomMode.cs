/*
 * Serializable enum with three states: Auto (0), On (1), Off (2).
 */
using System;
using Boo.Lang;

[Serializable]
public enum HDRBloomMode
{
	Auto = 0,
	On = 1,
	Off = 2
}
