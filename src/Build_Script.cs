/*
 * Scene component that owns the placed-object list and rebuilds the selected structure. Start
 * publishes the inspector prefabs through static fields so the static Build methods can reach
 * them, fills unset material slots, picks a random layout and builds it. Operator can be called
 * again to clear the scene and rebuild from the dropdown and size slider. A self-rescheduling
 * check runs every second to thin the list when the frame rate drops and to stop objects that
 * drift far away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Build_Script : MonoBehaviour {
    
    public static GameObject brick;
    public static GameObject plank;
    public static GameObject dynamit;
    public static GameObject bus;
    public static GameObject rock;
    public static GameObject crate;
    public static GameObject explosion;
    public static GameObject log;


    public GameObject _explosion;

    public GameObject _brick;
    public GameObject _plank;
    public GameObject _dynamit;
    public GameObject _bus;
    public GameObject _rock;
    public GameObject _crate;
    public GameObject _log;

    public Dropdown buildMenu;
    public Slider sizeSlider;
    public Text sizeText;

    private int operation;

    public List<GameObject> objects;

	void Start () {

        // This must run before SetDefaultMaterials and Operator, which read these statics.
        brick = _brick;
        plank = _plank;
        dynamit = _dynamit;
        explosion = _explosion;
        bus = _bus;
        rock = _rock;
        crate = _crate;
        log = _log;
        
    
        Invoke("GarbageCollector",1f);

        SetDefaultMaterials();

        SetText();

        // The int range excludes 6, so the card house (Buildings.Charthouse, 6) is never picked at start.
        buildMenu.value = UnityEngine.Random.Range(0, 6);

        Operator();
	}
	
	public void Operator()
    {
        // Clearing happens before the null check, so the scene is emptied even when there is no
        // menu.
        Build.RemoveAll();

        if (buildMenu == null)
            return;
        switch(buildMenu.value)
        {
            // The slider value is an object count; GetLevels turns it into levels for the chosen
            // layout.
            case Build.Buildings.Stack:Build.BuildStack(Build.stackA, new Vector2(0, -3.5f), Build.GetLevels((int)sizeSlider.value, Build.Buildings.Stack));
                break;
            case Build.Buildings.Pyramid:Build.BuildPyramid(Build.pyramidA, new Vector2(0, -3.5f), Build.GetLevels((int)sizeSlider.value, Build.Buildings.Pyramid));
                break;
            // The same value is passed as length and height, so walls are square.
            case Build.Buildings.Wall:Build.BuildWall(Build.wallA, new Vector2(0, -3.5f), Build.GetLevels((int)sizeSlider.value, Build.Buildings.Wall), Build.GetLevels((int)sizeSlider.value, Build.Buildings.Wall));
                break;
            case Build.Buildings.House:Build.BuildHouse(Build.houseA, Build.houseB, new Vector2(0, -3.8f), Build.GetLevels((int)sizeSlider.value, Build.Buildings.House), Build.GetLevels((int)sizeSlider.value, Build.Buildings.House));
                break;
            // Towers reuse BuildHouse with three cells per level.
            case Build.Buildings.Tower: Build.BuildHouse(Build.towerA, Build.towerB, new Vector2(0,-3.8f), 3, Build.GetLevels((int)sizeSlider.value, Build.Buildings.Tower));
                break;
            case Build.Buildings.Castle:Build.BuildCastle(new Vector2(0, -3.4f));
                break;
            case Build.Buildings.Charthouse:Build.BuildChartHouse(new Vector2(0,2), 7);
                break;
        }
        GameObject.Find("DestructionCounter").GetComponent<DestructionMeter_Script>().Reset();
    }

    public void SetText()
    {
        if (sizeText != null)
            sizeText.text = "Size: " + sizeSlider.value;
    }
    private void GarbageCollector()
    { 
        // Frames slower than 10 per second (deltaTime above 0.1) remove the last tenth of the
        // list, which holds the most recently created objects. For example, 55 objects lose 5.
        if(1/Time.deltaTime < 10)
        {
            int removeCount = (int)(objects.Count * 0.1f);
                for(int a=0; a!= removeCount; a++)
            { 
                Destroy(objects[objects.Count-1]);
                objects.Remove(objects[objects.Count - 1]);
            }
            print("Destroyed some objects for your framerate");
        }
        foreach(GameObject go in objects)
        {
            // Unity's null comparison skips entries already destroyed.
            if (go != null)
            { 
                // Objects more than 2000 units from the ground centre have their velocity zeroed.
                if (Vector2.Distance(go.transform.position, new Vector2(0,-250)) > 2000f)
                    {
                        go.GetComponent<Rigidbody2D>().velocity *= 0;
                    print("Out of world range");
                }
            }
        }
        // Re-arms itself, so the check repeats once per second.
        Invoke("GarbageCollector", 1f);
    }
    private void SetDefaultMaterials()
    {
        // Only empty slots get a default, so materials assigned earlier are kept.
        if (Build.stackA == null)
            Build.stackA = crate;
        if (Build.pyramidA == null)
            Build.pyramidA = crate;
        if (Build.wallA == null)
            Build.wallA = brick;
        if (Build.houseA == null)
            Build.houseA = brick;
        if (Build.houseB == null)
            Build.houseB = plank;
        if (Build.towerA == null)
            Build.towerA = log;
        if (Build.towerB == null)
            Build.towerB = log;
        if (Build.castleA == null)
            Build.castleA = brick;
        if (Build.castleB == null)
            Build.castleB = log;
        if (Build.charthouseA == null)
            Build.charthouseA = plank;
    }
}
