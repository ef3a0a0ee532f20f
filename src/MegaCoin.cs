/*
 * Behaviour with empty Start and Update; enabling it executes no code here.
 */
using UnityEngine;

public class MegaCoin : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
