using System.Collections.Generic;
using UnityEngine;

using System;

//------------------
//CSVReader
public class CSVReader : MonoBehaviour
{
	// Characters used to separate each entry in a row of the csv file.
	// For when the text goes to a new line
	private char lineSeperater = '\n'; 
	// For when the text goes to a new category
	private char fieldSeperator = ';'; 

	public static float progress = 0f;

	public TextAsset csvFile; // Reference of CSV file

	private string text;

	public static List<Food> data;
	// Use this for initialization
	void Start ()
	{
		// Data is rebuilt on every Start, so lookups through Database only work after this
		// component has started.
		data = new List<Food> ();

		readData ();

	}

	void readData()
	{
		// Each newline-separated record must carry eight ';'-separated fields; a shorter record,
		// such as a trailing empty line, throws on the indexing below.
		string[] records = csvFile.text.Split(lineSeperater);

		foreach (string record in records)
		{
			string[] fields = record.Split(fieldSeperator);
			Food food = new Food();
			food.name = fields[0];
			// float.Parse follows the current culture, so the decimal separator in the file has to
			// match the device's culture.
			food.ls = float.Parse(fields[1]);
			food.als = float.Parse(fields[2]);

			food.ards = float.Parse(fields[3]);

			food.relativ = float.Parse(fields[4]);

			food.lsNDrH = float.Parse(fields[5]);

			food.other = float.Parse(fields[6]);
			food.kind = fields[7];

			data.Add (food);


			float.Parse (fields [1]);
			// Counts parsed records, not a fraction; Load_Script prints this value.
			progress++;
		}


	}


	private static string getPath()
	{
		return Application.persistentDataPath;
	}

}
