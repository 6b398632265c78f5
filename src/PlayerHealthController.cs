/*
 * A static health value starting at 100, shared by all instances and kept across scene loads.
 */
using UnityEngine;

public class PlayerHealthController : MonoBehaviour
{
    public static float PlayerHealth = 100;
}
