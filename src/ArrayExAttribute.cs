using UnityEngine;

/// <summary>
/// Inspector display attribute for arrays. It has no behavior.
/// </summary>
public class ArrayExAttribute : PropertyAttribute
{
}
