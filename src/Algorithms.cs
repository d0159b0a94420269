using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shared helpers for textures, colours, enums and debug strings.
/// </summary>
public class Algorithms : MonoBehaviour {

	// For getting the colors things for the special effects

	/*
	 * TEXTURES THAT ARE CONFIGURED IN INSPECTOR
	 * 
	 */
	public Texture blue;
	public Texture yellow;
	public Texture green;
	public Texture salmon;
	public Texture purple;

	/*
	 * Returns a random value from the enum (FOR ANY ENUM)
	 * 
	 */
	public static T RandomEnumValue<T>()
	{
		// Works for any enum, and each defined value is equally likely to be picked.
		Array values = Enum.GetValues(typeof(T));
		T randomValue = (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
		return randomValue;
	}

	/*
	 * a1 must be the one with extra
	 * 
	 */
	public static bool ArrayIsSubset(StaticVariables.LimbType[] a1, StaticVariables.LimbType[] a2)
	{
		if (a1 == null || a2 == null)
		{
			return false;
		}
		
		bool[] isIncluded = new bool[a1.Length];
		
		for (int i = 0; i < isIncluded.Length; i++)
		{
			isIncluded[i] = false;
		}
		
		for (int i = 0; i < a2.Length; i++)
		{
			for (int j = 0; j < a1.Length; j++)
			{
				// Each a2 item consumes at most one a1 item, so duplicates need matching
				// duplicates.
				if (!isIncluded[j] && a1[j] == a2[i])
				{
					isIncluded[j] = true;
					break;
				}
			}
		}
		
		for (int i = 0; i < isIncluded.Length; i++)
		{
			if (!isIncluded[i])
			{
				return false;
			}
		}
		
		return true;
    }


	/*
	 * Return material associated with the color list - only for normal blocks
	 * 
	 */
	public Texture ReturnMaterialFor(StaticVariables.BlockColor bcol)
	{
		switch(bcol)
		{
			case StaticVariables.BlockColor.Blue:
			{
				return blue;
			}
			case StaticVariables.BlockColor.Yellow:
			{
				return yellow;
			}
			case StaticVariables.BlockColor.Green:
			{
				return green;
			}
			case StaticVariables.BlockColor.Purple:
			{
				return purple;
			}
			case StaticVariables.BlockColor.Salmon:
			{
				return salmon;
			}
		}
		// Any other colour, including Dead, falls back to the salmon texture.
		return salmon;
	}

	public static Color ReturnColorFor(StaticVariables.BlockColor bcol)
	{
		switch(bcol)
		{
			case StaticVariables.BlockColor.Blue:
			{
				return new Color(0.1961f, .655f, .8471f, 1);
			}
			case StaticVariables.BlockColor.Yellow:
			{
				return new Color(0.9765f, .8667f, .3418f, 1);
			}
			case StaticVariables.BlockColor.Green:
			{
				return new Color(0.3098f, 0.6157f, 0.298f, 1);
			}
			case StaticVariables.BlockColor.Purple:
			{
				return new Color(0.2235f, 0.1686f, .5647f, 1);
			}
			case StaticVariables.BlockColor.Salmon:
			{
				return new Color(0.9608f, 0.8824f, 0.8235f, 1);
			}
		}
		// Any colour not listed above gets this orange.
		return new Color(.97255f, .6f, .35686f, 1);
	}

	/*
	 * A function that turns an array or list into a string - helpful for debugging
	 * 
	 * The input parameter: an arbitrary array made with the T typename
	 * 
	 * The output paraeter: a string that can be displayed via debug.log
	 */
	public static string ArrayToString<T>(T[] array){
		string outputstring = "[";
		for(int i = 0; i < array.Length; i++){
			if(array[i] == null){
				outputstring += "null, ";
			}
			else{
				outputstring += array[i] + ", ";
			}
			
		}
		outputstring += "]";
		return outputstring;
	}

	/*
	 * Depending on the given enum, it will return a string that corresponds to the proper data type
	 * ONLY USED IN RETURNING STRING OUTPUT OF LISTTOSTRING, NOT BY ITSELF
	 */
	public static string GetDataTypeString(DataType dataType)
	{
		string typeString = string.Empty;

		// Null maps to an empty prefix.
		switch (dataType)
		{
		case DataType.Int:
			typeString = "int ";
			break;
		case DataType.LimbType:
			typeString = "limbtype ";
			break;
		case DataType.String:
			typeString = "string ";
			break;
		}

		return typeString;
	}

	/*
	 * Depending on the given string, throws an enum back that corresponds to the proper data type
	 */
	public static DataType ReadDataType(string str)
	{
		DataType dataType;

		// Matching is exact and case-sensitive; anything else becomes DataType.Null.
		switch (str)
		{
		case "int":
			dataType = DataType.Int;
			break;
		case "limbtype":
			dataType = DataType.LimbType;
			break;
		case "string":
			dataType = DataType.String;
			break;
		default:
			dataType = DataType.Null;
			break;
		}
		return dataType;
	}
	
	/*
	 * A function that turns a generic list into a string - helpful for debugging
	 * 
	 * The input parameter: an arbitrary list made with the T typename 
	 * 
	 * The output paraeter: a string that can be displayed via debug.log
	 */
	public static string ListToString<T>(List<T> list, DataType dataType){

		string outputstring = string.Empty;

		outputstring += GetDataTypeString(dataType);

		foreach (T listItem in list)
		{
			outputstring += listItem.ToString();
			outputstring += " ";
		}

		return outputstring;
	}
	
	public static int[] StringArrayToIntArray(string[] strArray)
	{
		int[] intArray = new int[strArray.Length];
		for (int i = 0; i < strArray.Length; ++i)
		{
			// Throws FormatException on non-numeric text and OverflowException on values outside
			// the int range; a null entry becomes 0.
			intArray[i] = Convert.ToInt32(strArray[i]);
		}
		return intArray;
	}

	public enum DataType
	{
		Int,
		String,
		LimbType,
		Null
	}

}
