/*
 * Static lookups over the records in CSVReader.data, by index, by exact name or by
 * case-insensitive substring, plus the Food record type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Database : MonoBehaviour {

    // Use this for initialization

    void Start()
    {
        Invoke("Import", 1f);
    }

    public static Food getFood(int index)
    {
        return CSVReader.data[index];
    }

    public static Food getFood(string name)
    {
        for (int i = 0; i<CSVReader.data.Count; i++)
        {
            // This is a linear scan: the first exact, case-sensitive match wins, and null means no
            // match.
            if(CSVReader.data[i].name==name)
            {
                return CSVReader.data[i];
            }
        }
        return null;
    }

    public static Food[] searchFood(string letters)
    {
        List<Food> foods = new List<Food>();

        for(int i = 0; i<CSVReader.data.Count; i++)
        {
            // Both sides are lowered, so "AB" matches "cab", and an empty search matches every
            // record.
            if(CSVReader.data[i].name.ToLower().Contains(letters.ToLower()))
            {
                foods.Add(CSVReader.data[i]);
            }
        }

        return foods.ToArray();
    }
}

public class Food
{
    public string name;
    public float ls;
    public float als;
    public float ards;
    public float relativ;
    public float lsNDrH;
    public float other;
    public string kind;


}
