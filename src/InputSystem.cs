/*
 * Keeps the last-woken instance in a static field, and SwitchController(i) shows controller i
 * alone, so an out-of-range i hides them all.
 */
using UnityEngine;

public class InputSystem : MonoBehaviour
{
    public static InputSystem inputSystem;

    public GameObject[] controllers;

    void Awake()
    {
        inputSystem = this;
    }

    public void SwitchController(int i)
    {
        for (int j = 0; j < controllers.Length; j++)
        {
            controllers[j].SetActive(j == i);
        }
    }
}
