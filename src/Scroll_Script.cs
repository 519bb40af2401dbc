/*
 * Turns mouse drags into vertical scroll events. A drag on the right 35% of the screen raises
 * moveMenuBuildings, and a drag on the left 20% raises moveMenuMaterials.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scroll_Script : MonoBehaviour
{

    public delegate void MoveMenuMaterials(float delta);
    public static event MoveMenuMaterials moveMenuMaterials;

    public delegate void MoveMenuBuildings(float delta);
    public static event MoveMenuBuildings moveMenuBuildings;

    float y1;
    float y2;
    void Update()
    {

        if(Input.GetMouseButtonDown(0))
        {
            // Resetting both anchors on press makes the first delta of a drag 0 instead of a jump
            // from the previous drag's end.
            y1 = y2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        }

        if(Input.mousePosition.x > Screen.width * 0.65f && Input.GetMouseButton(0))
        {
            // The delta is the world-space y movement since the last frame, for example 0.3 when
            // the pointer rises 0.3 units. The anchor is then moved to the current position.
            float deltaY1 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - y1;
            moveMenuBuildings(deltaY1);
            y1 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        }

        if(Input.mousePosition.x < Screen.width * 0.2f && Input.GetMouseButton(0))
        {
            float deltaY2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - y2;
            moveMenuMaterials(deltaY2);
            y2 = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
            
        }
        
    }

        
}
