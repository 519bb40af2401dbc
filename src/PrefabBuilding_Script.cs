/*
 * Drives one building button in a scrolling menu, using the button's GameObject name to pick a
 * building type. At Start it identifies the type, sets the button sprite, and spawns the material
 * slots that type needs. Each slot is named "<randomID> <index>" and starts with the material
 * currently held in the matching static field of Build. SetBuildScript later finds the slots by
 * those names and copies their materials back into Build. Move is subscribed to
 * Scroll_Script.moveMenuBuildings, so vertical drags on the right of the screen shift and fade the
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrefabBuilding_Script : MonoBehaviour
{

    /// <summary>
    /// Prefab that is instantiated once per material slot.
    /// </summary>
    public GameObject material;

    public Sprite stack_texture;
    public Sprite pyramid_texture;
    public Sprite wall_texture;
    public Sprite house_texture;
    public Sprite tower_texture;
    public Sprite castle_texture;
    public Sprite charthouse_texture;

    /// <summary>
    /// Holds one of the Build.Buildings constants; all switches in this class branch on it.
    /// </summary>
    public int building;

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the ID is between 1 and 99999. It
    /// prefixes the slot names so SetBuildScript can locate this button's slots with
    /// GameObject.Find.
    /// </summary>
    int randomID;
    
    void Start()
    {
        randomID = Random.Range(1, 100000);

        // This must run before SetTextures and SetMaterialSlots, because both branch on the
        // building value it sets.
        GetIdentityFromName();

        SetTextures();

        SetMaterialSlots();

        // OnDisable removes this subscription, so a disabled button stops receiving scroll deltas.
        Scroll_Script.moveMenuBuildings += Move;
        
    }

    void OnDisable()
    {
        Scroll_Script.moveMenuBuildings -= Move;
    }
    
    /// <summary>
    /// Each name is matched exactly. A name that matches none of them leaves building at its
    /// inspector value.
    /// </summary>
    void GetIdentityFromName()
    {
        
        if(gameObject.name == "Stack")
        {
            building = Build.Buildings.Stack;
        }
        if(gameObject.name == "Pyramid")
        {
            building = Build.Buildings.Pyramid;
        }
        if(gameObject.name == "Wall")
        {
            building = Build.Buildings.Wall;
        }
        if(gameObject.name == "House")
        {
            building = Build.Buildings.House;
        }
        if(gameObject.name == "Tower")
        {
            building = Build.Buildings.Tower;
        }
        if(gameObject.name == "Castle")
        {
            building = Build.Buildings.Castle;
        }
        if(gameObject.name == "Charthouse")
        {
            building = Build.Buildings.Charthouse;
        }

    }

    void SetTextures()
    {
        switch(building)
        {
            case Build.Buildings.Stack:
                GetComponent<Button>().image.sprite = stack_texture;
                break;

            case Build.Buildings.Pyramid:
                GetComponent<Button>().image.sprite = pyramid_texture;
                break;

            case Build.Buildings.Wall:
                GetComponent<Button>().image.sprite = wall_texture;
                break;

            case Build.Buildings.House:
                GetComponent<Button>().image.sprite = house_texture;
                break;

            case Build.Buildings.Tower:
                GetComponent<Button>().image.sprite = tower_texture;
                break;

            case Build.Buildings.Castle:
                GetComponent<Button>().image.sprite = castle_texture;
                break;

            case Build.Buildings.Charthouse:
                GetComponent<Button>().image.sprite = charthouse_texture;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Any building value outside the seven cases returns 0, so SetMaterialSlots creates no slots.
    /// </summary>
    int GetMaterialCount()
    {
        switch(building)
        {
            case Build.Buildings.Stack:
                return Build.Buildings.StackMaterialCount;

            case Build.Buildings.Pyramid:
                return Build.Buildings.PyramidMaterialCount;

            case Build.Buildings.Wall:
                return Build.Buildings.WallMaterialCount;

            case Build.Buildings.House:
                return Build.Buildings.HouseMaterialCount;

            case Build.Buildings.Tower:
                return Build.Buildings.TowerMaterialCount;

            case Build.Buildings.Castle:
                return Build.Buildings.CastleMaterialCount;

            case Build.Buildings.Charthouse:
                return Build.Buildings.CharthouseMaterialCount;

            default:
                return 0;
        }
    }

    void SetMaterialSlots()
    {
        
        // Uses != rather than <, which is fine only because GetMaterialCount never returns a negative
        // count.
        for(int i = 0; i != GetMaterialCount(); i++)
        {
            GameObject created = Instantiate(material); 
            created.transform.SetParent(gameObject.transform);
            // Each slot sits 1.5 units further left than the previous one: index 0 at -1.5 and
            // index 1 at -3.0 from the button.
            created.GetComponent<RectTransform>().position = gameObject.GetComponent<RectTransform>().position + new Vector3(-1.5f * (i + 1), 0, 0);
            // This name, for example "4821 1", is the key SetBuildScript passes to
            // GameObject.Find.
            created.name = randomID.ToString() + " " + i.ToString();
            SetTextureInMaterialSlot(created, i);
        }
    }

    /// <summary>
    /// Branches on the GameObject name directly rather than on building. Only indices 0 and 1 are
    /// handled for the two-slot buildings.
    /// </summary>
    void SetTextureInMaterialSlot(GameObject materialSlot, int index)
    {
        if(gameObject.name == "Stack")
        {
            materialSlot.GetComponent<Image>().sprite = Build.stackA.GetComponent<SpriteRenderer>().sprite;
            materialSlot.GetComponent<PrefabSlot_Script>().material = Build.stackA;
        }

        if(gameObject.name == "Pyramid")
        {
            materialSlot.GetComponent<Image>().sprite = Build.pyramidA.GetComponent<SpriteRenderer>().sprite;
            materialSlot.GetComponent<PrefabSlot_Script>().material = Build.pyramidA;
        }

        if(gameObject.name == "Wall")
        {
            materialSlot.GetComponent<Image>().sprite = Build.wallA.GetComponent<SpriteRenderer>().sprite;
            materialSlot.GetComponent<PrefabSlot_Script>().material = Build.wallA;
        }

        if(gameObject.name == "House")
        {
            // For House, slot 0 holds houseB and slot 1 holds houseA. SetBuildScript reads them
            // back in the same crossed order.
            if(index == 0)
            {
                materialSlot.GetComponent<Image>().sprite = Build.houseB.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.houseB;
            }
            if(index == 1)
            {
                materialSlot.GetComponent<Image>().sprite = Build.houseA.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.houseA;
            }
        }

        if(gameObject.name == "Tower")
        {
            if(index == 0)
            {
                materialSlot.GetComponent<Image>().sprite = Build.towerA.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.towerA;
            }
            if(index == 1)
            {
                materialSlot.GetComponent<Image>().sprite = Build.towerB.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.towerB;
            }
        }

        if(gameObject.name == "Castle")
        {
            if(index == 0)
            {
                materialSlot.GetComponent<Image>().sprite = Build.castleA.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.castleA;
            }
            if(index == 1)
            {
                materialSlot.GetComponent<Image>().sprite = Build.castleB.GetComponent<SpriteRenderer>().sprite;
                materialSlot.GetComponent<PrefabSlot_Script>().material = Build.castleB;
            }
        }

        if(gameObject.name == "Charthouse")
        {
            materialSlot.GetComponent<Image>().sprite = Build.charthouseA.GetComponent<SpriteRenderer>().sprite;
            materialSlot.GetComponent<PrefabSlot_Script>().material = Build.charthouseA;
        }
    }

    /// <summary>
    /// Called by PrefabSlot_Script after a drop, for every object tagged Building. It writes each
    /// slot's current material into the matching Build field, using the same index-to-field mapping
    /// that SetTextureInMaterialSlot used to fill the slots.
    /// </summary>
    public void SetBuildScript()
    {
        switch(building)
        {
            case Build.Buildings.Stack:
                Build.stackA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                break;

            case Build.Buildings.Pyramid:
                Build.pyramidA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                break;
                
            case Build.Buildings.Wall:
                Build.wallA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                break;

            case Build.Buildings.House:
                Build.houseA = GameObject.Find(randomID.ToString() + " 1").GetComponent<PrefabSlot_Script>().material;
                Build.houseB = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                break;

            case Build.Buildings.Tower:
                Build.towerA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                Build.towerB = GameObject.Find(randomID.ToString() + " 1").GetComponent<PrefabSlot_Script>().material;
                break;

            case Build.Buildings.Castle:
                Build.castleA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                Build.castleB = GameObject.Find(randomID.ToString() + " 1").GetComponent<PrefabSlot_Script>().material;
                break;

            case Build.Buildings.Charthouse:
                Build.charthouseA = GameObject.Find(randomID.ToString() + " 0").GetComponent<PrefabSlot_Script>().material;
                break;


            default:
                break;

        }

    }

    public void Move(float y)
    {
        transform.position += new Vector3(0, y, 0);
        // Alpha is 3 minus the height. For example, it is 1 at y = 2 and 0 at y = 3, so the button
        // fades out as it scrolls up past y = 2.
        GetComponent<Button>().image.color = new Color(1, 1, 1, 3 - transform.position.y);
    }
}
