using UnityEngine;

public class ArrayObjectPooling
{
    /// <summary>
    /// Makes amount inactive copies of prefab up front.
    /// </summary>
    public ArrayObjectPooling(GameObject prefab, int amount)
    {
        this.amount = amount;
        objArray = new GameObject[amount];

        for (int i = 0; i < amount; i++)
        {
            objArray[i] = Object.Instantiate(prefab);
            objArray[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hands out the copy at the front and moves it to the back, so once all are out the oldest
    /// one is reused.
    /// </summary>
    public GameObject getAvailabeObject()
    {
        GameObject obj = objArray[currentIndex];
        shiftDown();
        obj.SetActive(true);
        return obj;
    }

    public int getAmount()
    {
        return amount;
    }

    private void shiftDown()
    {
        GameObject first = objArray[0];

        for (int i = 1; i < amount; i++)
            objArray[i - 1] = objArray[i];

        objArray[amount - 1] = first;
    }

    /// <summary>
    /// This is the capacity reported by getAmount().
    /// </summary>
    private int amount;
    private GameObject[] objArray;
    private int currentIndex;
}
