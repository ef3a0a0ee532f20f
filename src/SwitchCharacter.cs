/*
 * An empty MonoBehaviour that declares only a parameterless constructor.
 */
using UnityEngine;

public class SwitchCharacter : MonoBehaviour
{
    public SwitchCharacter()
    {
    }
}
