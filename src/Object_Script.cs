/*
 * Pulls each physics object toward the point (0, -250) every frame and reacts to its collisions.
 * Depending on impact speed, a collision spawns particles, plays sounds, leaves smoke, or destroys
 * the object. Gravity strength comes from the static System_Script.gravity. When a non-weapon
 * object is destroyed, its distance from (0, -250) is added to the GameController's
 * destroyedMaterialsBonus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Object_Script : MonoBehaviour
{

    float mass;
    public float gravity;
    public GameObject smoke;
    
    void Start()
    {
        mass = GetComponent<Rigidbody2D>().mass;
    }

    void Update()
    {
        // Scales the shared value up for AddForce; for example, the default of 5 becomes 500.
        gravity = System_Script.gravity * 100;
 
        // Traced for an object at (100, -150): GetAngle returns -45, so the vector is (0.707g,
        // 0.707g). The next line negates it, which points the force toward (0, -250).
        Vector2 gravity_vector = new Vector2(-Mathf.Sin(Mathf.Deg2Rad * Useful.GetAngle(transform.position, new Vector2(0, -250))) * gravity, Mathf.Cos(Mathf.Deg2Rad * Useful.GetAngle(transform.position, new Vector2(0, -250))) * gravity);
        GetComponent<Rigidbody2D>().AddForce(-gravity_vector * mass * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        if(velocity.magnitude > 5)
        {
            //SPAWN PARTICLES
            Effect.CreateParticles(gameObject);
        }

        // The Rock sound is extra for rock clones; the click sound below plays for every
        // collision.
        if(gameObject.name == "Rock(Clone)")
        {

            //PLAY ROCK SOUND
            GameObject.Find("Rock_Sound").GetComponent<Sound_Script>().PlaySound(GetComponent<Rigidbody2D>().velocity.magnitude);
            
        }
        //PLAY CLICK SOUND
        GameObject.Find("Click_Sound").GetComponent<Sound_Script>().PlaySound(GetComponent<Rigidbody2D>().velocity.magnitude);

        //SPAWN SMOKE
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 2)
        {
            GameObject smoke_s = Instantiate(smoke);
            smoke_s.transform.position = transform.position;
        }

        //DESTROY OBJECTS
        if(GetComponent<Rigidbody2D>().velocity.magnitude > 10 && other.gameObject.tag != "Weapon" && gameObject.tag != "Weapon" && System_Script.gameMode != 0)
        {
            GameObject.Find("Crack_Sound").GetComponent<Sound_Script>().PlaySound();
            Destroy(gameObject);
        }

    }

    void OnDestroy()
    {
        if (GetComponent<Weapon_Script>() == null)
        {
            // The bonus is skipped when no GameController object can be found.
            if(GameObject.Find("GameController") != null)
            {
                GameObject.Find("GameController").GetComponent<GameController_Script>().destroyedMaterialsBonus += Vector2.Distance(transform.position, new Vector2(0, -250));
            }
        }
    }


}
