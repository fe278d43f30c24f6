/*
 * Serializable enum listing five edge-detect modes, numbered 0 through 4.
 */
using System;
using Boo.Lang;

[Serializable]
public enum EdgeDetectMode
{
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
	TriangleLuminance = 4
}
