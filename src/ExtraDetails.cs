/// <summary>
/// Holds an alert radius and a gravity flag; the suffix marks gravity being on.
/// </summary>
[System.Serializable]
public struct ExtraDetails
{
    public float alertRadius;
    public bool affectedByGravity;

    public string GetSuffix()
    {
        return affectedByGravity ? "| P: ON" : string.Empty;
    }
}
