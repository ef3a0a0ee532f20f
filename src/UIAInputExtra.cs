/*
 * Forces text typed into the attached input to upper case.
 */
using UnityEngine;

public class UIaInputExtra : MonoBehaviour {

    void OnInputChanged(UIInput input)
    {
        input.text = input.text.ToUpper();
    }


}
