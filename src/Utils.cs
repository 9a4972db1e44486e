/*
 * Looks up the UIButton component on a game object by name.
 */
using System;
using UnityEngine;

[Serializable]
public class Utils
{
    public Utils()
    {
    }
    public static UIButton getButtonScript(GameObject container)
    {
        return (container.GetComponent("UIButton") as UIButton);
    }
}
