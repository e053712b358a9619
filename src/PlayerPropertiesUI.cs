using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Privador.GameConsts.Enums;

/// <summary>
/// The fighter card of the intro: each property goes to the Text child named after it.
/// </summary>
public class PlayerPropertiesUI : MonoBehaviour
{
    // In the order of PlayerDispPropertiesFetcher.GetPlayerProps.
    private static readonly string[] _propertyNames = { "Name", "Country", "Height", "Weight", "Chest", "Biceps", "Fighting Style" };

    public void FillPlayerProperties(Players player)
    {
        List<string> props = SingleTon<PlayerDispPropertiesFetcher>.Instance.GetPlayerProps(player);
        if (props == null)
        {
            Debug.Log("No properties to show for " + player);
            return;
        }
        for (int i = 0; i < _propertyNames.Length && i < props.Count; i++)
        {
            GameObject child = GlobalHelper.FindChildGameObject(transform, _propertyNames[i], true);
            Text text = child != null ? child.GetComponent<Text>() : null;
            if (text != null)
                text.text = props[i];
        }
    }
}
