/*
 * A UI screen whose only added behaviour is logging a message when Escape triggers onEscape.
 */
using UnityEngine;
using UnityEngine.Events;
using Privador.UI;

public class AchievementsScreen : UIScreen
{
    public override void Awake()
    {
        base.Awake();
        onEscape = delegate()
        {
            Debug.Log("Achievements OnEscape");
        };
    }
}
