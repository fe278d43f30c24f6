/*
 * Serializable enum with two tweak modes: Basic (0) and Complex (1).
 */
using System;
using Boo.Lang;

[Serializable]
public enum TweakMode34
{
	Basic = 0,
	Complex = 1
}
