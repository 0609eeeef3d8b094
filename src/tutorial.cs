using UnityEngine;

/// <summary>
/// The text of a tutorial popup.
/// </summary>
public class tutorial : ScriptableObject
{
    public string Tulisan;
}
