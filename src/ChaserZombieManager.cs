using UnityEngine;

/// <summary>
/// The zombie that chases the runner. PlayerRunner keeps a reference to it and calls nothing on it.
/// </summary>
public class ChaserZombieManager : MonoBehaviour {
}
