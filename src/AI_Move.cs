using UnityEngine;

/// <summary>
/// Moves along world Z at speed 10 and turns back on hitting a "return_bord"-tagged object, forward
/// again on "go_bord". Starts moving forward.
/// </summary>
public class AI_Move : MonoBehaviour
{
    private Rigidbody Myself;
    private bool Reun;
    private bool go=true;
    void Start()
    {
        Myself = gameObject.GetComponent<Rigidbody>();
    }
    void Update()
    {
        // If neither flag is set the velocity is left as it was.
        if (go)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
           Myself.velocity = transform.forward * 10;
        }
        else if (Reun)
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
            Myself.velocity = transform.forward * 10;
        }
    }
    void OnCollisionEnter(Collision target)
    {
        if (target.gameObject.tag == "return_bord")
        {
            Reun = true;
            go = false;
        }
        if (target.gameObject.tag == "go_bord")
        {
            go = true;
            Reun = false;
        }
    }
}
