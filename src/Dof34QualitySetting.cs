/*
 * Two quality settings numbered from 1, not 0, in this enum.
 */
using System;
using Boo.Lang;

[Serializable]
public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2
}
