/*
 * Drives the object along world Z at speed 10. It faces +Z until it touches a "return_bord"-tagged
 * object, then faces -Z until it touches a "go_bord" one.
 */
using UnityEngine;

public class AI_Move : MonoBehaviour
{
    private Rigidbody Myself;
    private bool back;
    private bool go=true;
    void Start()
    {
        Myself = gameObject.GetComponent<Rigidbody>();
    }
    void Update()
    {
        if (go)
        {
            // Resetting the rotation every frame keeps forward exactly on +Z. The whole velocity,
            // vertical part included, is replaced each frame.
            transform.eulerAngles = Vector3.zero;
           Myself.velocity = transform.forward * 10;
        }
        else if (back)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            Myself.velocity = transform.forward * 10;
        }
    }
    void OnCollisionEnter(Collision target)
    {
        if (target.gameObject.tag == "return_bord")
        {
            back = true;
            go = false;
        }
        if (target.gameObject.tag == "go_bord")
        {
            go = true;
            back = false;
        }
    }
}
