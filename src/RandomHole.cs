/*
 * An empty MonoBehaviour with only a parameterless constructor.
 */
using UnityEngine;

public class RandomHole : MonoBehaviour
{
    public RandomHole()
    {
    }
}
