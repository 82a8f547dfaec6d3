/*
 * Disables Mon every frame while G_bool is active and re-enables it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class stop_Player : MonoBehaviour 
{
    public MonoBehaviour Mon;
    public GameObject G_bool;
    void Update()
    {
        if (G_bool.activeSelf)
        {
            Mon.enabled = false;
        }
        else
        {
            Mon.enabled = true;
        }
    }
}
