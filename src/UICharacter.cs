using UnityEngine;
using Privador.GameConsts.Enums;

public class UICharacter : MonoBehaviour
{
    public Players playerName;
    /// <summary>
    /// A value of -1 means it has not been assigned an index.
    /// </summary>
    public int indexOfChar =  -1; // Used to index play mode character select from the list.
    private Animator _animator;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void SetToIdle(bool val)
    {
        // Needs an Animator on this same object with a "PlayIdle" bool.
        _animator.SetBool("PlayIdle", val);
    }

    public void EnablePlayer(bool val)
    {        
        gameObject.SetActive (val);
    }
}
