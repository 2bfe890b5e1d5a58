/*
 * Sets the button image to the active sprite when the given scene name equals this button's Scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonStyle : MonoBehaviour
{
    public string Scene;

    public void Apply(string currentScene, Sprite activeSprite)
    {
        if (currentScene == Scene)
            GetComponent<Image>().sprite = activeSprite;
    }
}
