/*
 * Makes the assigned button non-interactive when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetInteractive : MonoBehaviour
{
    public Button soundButton;

    void Start()
    {
        soundButton.interactable = false;
    }
}
