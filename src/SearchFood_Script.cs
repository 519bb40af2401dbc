/*
 * Search panel that lists food names matching the input field in a dropdown. CheckNews rewrites
 * umlauts and ß into two-letter forms, queries Database.searchFood and shows the result count.
 * When nothing matches, it shows a button whose handler opens a web search for the raw input and
 * then hides the button again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SearchFood_Script : MonoBehaviour {

    public GameObject inputField;
    public GameObject dropdown;
    public GameObject googleButton;
    public Text searchNumber;

    private string getEditedString(string text)
    {
        string res = string.Empty;
        if (text.Length == 0)
            return res;

        // Only lowercase ü, ö, ä and ß are replaced, so "Müsli" becomes "Muesli" while an
        // uppercase Ü stays as it is.
        for (int i = 0; i != text.Length; i++)
        {
            if (text[i] == 'ü')
            {
                res += "ue";
            }
            else if (text[i] == 'ö')
            {
                res += "oe";
            }
            else if (text[i] == 'ä')
            {
                res += "ae";
            }
            else if (text[i] == 'ß')
            {
                res += "ss";
            }
            else
            {
                res += text[i].ToString();
            }
        }

        return res;
    }

    public void CheckNews()
    {
        // Old options are cleared first, so the dropdown holds only this search's results.
        dropdown.GetComponent<Dropdown>().ClearOptions();

        List<string> newOptions = new List<string>();

        int count = 0;

        Food[] foods = Database.searchFood(getEditedString(inputField.GetComponent<InputField>().text));

        foreach(Food food in foods)
        {
            newOptions.Add(food.name);
            count++;
        }

        dropdown.GetComponent<Dropdown>().AddOptions(newOptions);

        searchNumber.text = count.ToString() + "\nErgebnisse"; 
        // The web-search button appears only when the search finds nothing.
        if(count !=0)
        {
            googleButton.SetActive(false);
        }
        else
        {
            googleButton.SetActive(true);
        }
    }

    public void googleIt()
    {
        // This uses the raw input, not the rewritten text used for the database search.
        string text = System.Uri.EscapeDataString(inputField.GetComponent<InputField>().text);

        // The input is escaped, so spaces and special characters stay part of the query.
        string url = "https://www.google.de/search?ei=MRiLWvufHY3hkgW25Y1o&q=" + text + " linols%C3%A4ure&oq=" + text + "linols%C3%A4ure&gs_l=psy-ab.3..33i160k1.14319.18659.0.19239.11.11.0.0.0.0.146.1244.3j8.11.0....0...1c.1.64.psy-ab..0.11.1239...0j0i67k1j0i22i30k1j0i22i10i30k1.0.DerVB7lrsXg";

        Application.OpenURL(url);
        googleButton.SetActive(false);
    }
}
