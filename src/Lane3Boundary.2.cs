using UnityEngine;

/// <summary>
/// Serializable so Unity can show and store these bounds in the inspector.
/// </summary>
[System.Serializable]
public class Lane3Boundary
{
    public float xMin;
    public float xMax;
}
