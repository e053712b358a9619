/*
 * A UIScreen subtype that adds no members of its own.
 */
using UnityEngine;
using Privador.UI;

public class InGameDummyScreen : UIScreen {
}
