/*
 * Acts as a drop target in the building menu. When the mouse button is released within 1 unit of
 * the slot while MaterialTransport carries a sprite, the slot takes that sprite and material and
 * clears the transport. Every building button then writes its slots back into Build.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrefabSlot_Script : MonoBehaviour
{

    public Sprite sprite;
    public GameObject material;

    void Start()
    {
        GetComponent<Image>().preserveAspect = true;
    }
    
    void Save()
    {
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Building");
        foreach(GameObject building in buildings)
        {
            building.GetComponent<PrefabBuilding_Script>().SetBuildScript();
        }
    }

    void Update()
    {
        // The mouse is converted to world space so the 1-unit radius is measured in world units.
        if(Vector2.Distance(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 1)
        {
            if(Input.GetMouseButtonUp(0) && GameObject.Find("MaterialTransport").GetComponent<SpriteRenderer>().sprite != null)
            {
                sprite = GameObject.Find("MaterialTransport").GetComponent<SpriteRenderer>().sprite;
                material = GameObject.Find("MaterialTransport").GetComponent<MaterialTransport_Script>().material;
                // Clearing the sprite empties the transport, so the same drop is not taken by a
                // second slot.
                GameObject.Find("MaterialTransport").GetComponent<SpriteRenderer>().sprite = null;

                ChangeSprite();
                Save();
            }
        }

        // Fades like the building buttons, but 0.4 earlier, so the slot reaches alpha 0 at y =
        // 2.6.
        GetComponent<Image>().color = new Color(1, 1, 1, 3 - transform.position.y - 0.4f);
    }

    public void Move(float y)
    {
        transform.position += new Vector3(0, y, 0);
        GetComponent<Button>().image.color = new Color(1, 1, 1, 3 - transform.position.y);
    }

    public void ChangeSprite()
    {
        GetComponent<Image>().sprite = sprite;

        
    }
}
