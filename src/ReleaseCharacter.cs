/*
 * Empty Start and Update, so this component performs no work when enabled.
 */
using UnityEngine;

public class ReleaseCharacter : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
