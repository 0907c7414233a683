/*
 * Drops this object a fixed step each frame, exploding it past the bottom edge or, on touching the
 * player, also loading the end scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class AcornControllerSlow : MonoBehaviour
{
    GameObject player;
    public GameObject Explosion;
    void Start()
    {
        player = GameObject.Find("player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, -0.15f, 0);
        // Destroy takes effect after this frame, so the collision check below still runs this
        // frame.
        if (transform.position.y< -3.2f)
        {
            Destroy(gameObject);
            Instantiate(Explosion, transform.position, new Quaternion());
        }
        Vector2 p1 = transform.position;
        Vector2 p2 = player.transform.position;
        Vector2 dir = p1 - p2;
        float d = dir.magnitude;
        float r1 = 0.2f;
        float r2 = 0.3f;
        // Circle overlap test: radii 0.2 and 0.3 mean a hit when the centres are under 0.5 units
        // apart.
        if (d < r1 + r2)
        {
            Instantiate(Explosion, transform.position, new Quaternion());
            Destroy(gameObject);
            SceneManager.LoadScene("EndGame");
            
        }
    }
    
}
