using UnityEngine;

public class ArrayObjectPooling
{
    public GameObject getAvailabeObject()
    {
        return null;
    }

    public int getAmount()
    {
        return amount;
    }

    private void shiftDown()
    {
    }

    /// <summary>
    /// This is the capacity reported by getAmount().
    /// </summary>
    private int amount;
    private GameObject[] objArray;
    private int currentIndex;
}
