/*
 * Serializable enum distinguishing dirt-load (0) and dirt-unload (1) destination points.
 */
using System;
using Boo.Lang;

[Serializable]
public enum DestinationPointType
{
	ObjectiveTypeDirtLoad = 0,
	ObjectiveTypeDirtUnload = 1
}
