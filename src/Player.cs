/*
 * Moves the player sideways while press handlers have set a direction flag that release handlers
 * have not yet cleared.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rb;
    private bool goleft;
    private bool goright;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    public void OnDownMovementLeft()
    {
        goleft = true;
    }
    public void OnDownMovementRight()
    {
        goright = true;
    }
    public void OnUpMovementLeft()
    {
        goleft = false;
    }
    public void OnUpMovementRight()
    {
        goright = false;
    }
    void FixedUpdate()
    {
            // Each physics step moves by speed units; holding both buttons cancels out.
            if (goright == true)
            {
                rb.transform.Translate(speed, 0f, 0f);
            }
        if (goleft == true)
        {
            rb.transform.Translate(-speed, 0f, 0f);
        }
            Vector3 pos = transform.position;
            // Clamp after both moves so x never ends a step outside [-2.4, 2.4].
            pos.x = Mathf.Clamp(pos.x, -2.4f, 2.4f);
            transform.position = pos;
       

    }
}
