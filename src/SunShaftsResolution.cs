/*
 * Serializable enum with three resolutions: Low (0), Normal (1), High (2).
 */
using System;
using Boo.Lang;

[Serializable]
public enum SunShaftsResolution
{
	Low = 0,
	Normal = 1,
	High = 2
}
