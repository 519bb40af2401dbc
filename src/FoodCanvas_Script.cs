/*
 * Shows the values of the food picked in the dropdown, with unknown entries stored as −1 replaced
 * by placeholder text. It also tints the background by the highest of four values. The display
 * refreshes on every left mouse press.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodCanvas_Script : MonoBehaviour {

    public Text ls;
    public Text als;
    public Text ards;
    public Text v;
    public Text food_name;
    public Text calc;
    public Dropdown dropdown;

    void Start()
    {
        Invoke("UpdateCheck", 3);
    }

    // Update is called once per frame
    void Update () {

        if(Input.GetMouseButtonDown(0))
        {
            UpdateText();
        }

	}

    public void UpdateText()
    {
        int value = dropdown.value;
        string result = dropdown.options[value].text;

        Food food = Database.getFood(result);

        

        float highestValue;

        // The largest of the four values; -1 entries never win against a real value.
        highestValue = Mathf.Max(new float[]{ food.ls, food.als, food.lsNDrH, food.other });

        ls.text = highestValue + " mg/100g";
        als.text = food.als.ToString() + " mg/100g";
        ards.text = food.ards.ToString() + " mg/100g";

        v.text = "1:" + ((int)food.relativ).ToString();
        food_name.text = food.name;
        if(food.als==-1)
        {
            als.text = "Unbekannt";
        }
        if(food.ards==-1)
        {
            ards.text = "Unbekannt";
        }
        if(food.relativ ==-1)
        {
            v.text = "Unbekannt";
        }

        // With a highest value of 900, (1800 / 900) · 0.1 gives 0.2 kg, and 0.2 / 0.008 gives 25
        // spoons. A highest value of 0 yields float infinity.
        calc.text = "Davon kann ich " + ((1800/highestValue)*0.1f) + "kg essen" + "\nDas entspricht   " + (((1800 / highestValue) * 0.1f)/0.008f) + " Esslöffeln";

        SetBackground(food);
    }
    private void SetBackground(Food f)
    {
        // The tint grows with the highest value divided by 10000. For example, 2500 gives 0.25 and
        // the colour (1, 0.75, 0.75), shading toward red.
        float tint = Mathf.Max(new float[] { f.ls, f.als, f.lsNDrH, f.other })/10000;
        GameObject.Find("Background").GetComponent<SpriteRenderer>().color = new Color(1, 1-tint, 1-tint);
    }
}
