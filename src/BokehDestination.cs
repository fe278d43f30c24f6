/*
 * BackgroundAndForeground is 3, the bitwise union of values 1 and 2.
 */
using System;
using Boo.Lang;

[Serializable]
public enum BokehDestination
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3
}
