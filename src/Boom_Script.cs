using UnityEngine;

public class Boom_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Random.Range with ints excludes the upper bound, so tilts run from -20 to 19 degrees.
        transform.Rotate(new Vector3(0, 0, Random.Range(-20, 20)));
	}
	
	// Update is called once per frame
	void Update () {
        // Fades out over half a second, then self-destroys.
        GetComponent<SpriteRenderer>().color -= new Color(0,0,0,Time.deltaTime*2);
        if(GetComponent<SpriteRenderer>().color.a<0)
        {
            Destroy(gameObject);
        }
	}
}
