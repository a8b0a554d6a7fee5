using UnityEngine;

/// <summary>
/// A grid cell's row i and column j, and for an answer cell its letter's index in the level's answer.
/// </summary>
public class BoxMatrix : MonoBehaviour
{
    public int i;
    public int j;
    public int index;
}
