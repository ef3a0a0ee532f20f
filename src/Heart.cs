/*
 * Component whose Start and Update are empty, so enabling it runs nothing.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
