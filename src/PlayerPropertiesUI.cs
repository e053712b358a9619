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
        for (int i = 0; i < _propertyNames.Length; i++)
            GlobalHelper.FindChildGameObject(transform, _propertyNames[i], true).GetComponent<Text>().text = props[i];
    }
}
