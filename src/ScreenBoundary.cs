/*
 * Serializable pair of horizontal limits, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ScreenBoundary
{
    public float xMin, xMax;
}
