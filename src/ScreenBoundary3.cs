/*
 * Holds a pair of horizontal limits and is marked Serializable so Unity can store it.
 */
using System;

[Serializable]
public class ScreenBoundary3
{
	public float xMin,xMax;
}
