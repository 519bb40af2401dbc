/*
 * Spawns the bonus text twice under this object, at half scale with centred font size 226: a
 * yellowish copy at the world origin and a red copy 0.2 units to its right, so the two overlap
 * with a slight offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusControl_Script : MonoBehaviour {

    public GameObject bonus;

    public void CreateBonus()
    {
        GameObject go = Instantiate(bonus);
        go.transform.SetParent(gameObject.transform);
        // Transform.position is in world coordinates, so these positions ignore where the parent
        // sits.
        go.transform.position = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        go.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        go.GetComponent<Text>().fontSize = 226;
        go.GetComponent<Text>().color = new Color(0.7f, 0.7f, 0);

        GameObject bo = Instantiate(bonus);
        bo.transform.SetParent(gameObject.transform);
        bo.transform.position = new Vector3(0.2f, 0, 0);
        bo.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        bo.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        bo.GetComponent<Text>().fontSize = 226;
        bo.GetComponent<Text>().color = new Color(0.7f, 0, 0);
    }
}
