/*
 * Declares a static Instance, a player name and a status string; its lifecycle methods have empty
 * bodies.
 */
using UnityEngine;

public class TheAuthenticationFirebase : MonoBehaviour
{
    public static TheAuthenticationFirebase Instance;

    public string Player_Name;

    public string _Status = "TRANG THAI BAN DAU";

    void Awake()
    {
    }

    void Start()
    {
    }


    void InitPlayGameServices()
    {
    }
}
