/*
 * Holds the boot transforms and a Distance of 100; its lifecycle methods run no code.
 */
using UnityEngine;

public class DragonBoots : MonoBehaviour
{
    public Transform[] mDragonBoots;
    public int Distance = 100;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {

    }
}
