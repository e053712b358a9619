/*
 * Shows the tournament bracket and its outcome. Awake gathers the Text components and masked
 * portrait Images under the four group containers. It appends each group B list to the matching
 * group A list, so one list per round covers both groups. OnEnable asks TournamentManager to fill
 * the fixture and clears the Continue guard. FillTournamentFixureList routes a round's players to
 * the matching text and image lists. The final match instead shows the winner and, for the human's
 * fighter, pays a prize. Continue then either returns to the main menu or starts the next
 * tournament step. The static Instance points at the last instance whose Awake ran.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Privador;
using Privador.GameConsts.Enums;
using Privador.UI;

public class TournamentFixureUI : UIScreen {
    public List<Text> round1Texts;
    public List<Text> round2Texts;
    List<Text> groupBRound1Texts; 
    List<Text> groupBRound2Texts; 
    public List<Image> finalRoundImages;
    public List<Text> finalRoundTexts;

    public List<Image> groupARound1Images = new List<Image>();
    public List<Image> groupARound2Images = new List<Image>();
    List<Image> groupBRound1Images = new List<Image>();
    List<Image> groupBRound2Images = new List<Image>();

    public GameObject winnerTextBG;
    public Text winnerText;
    public Image winnerImage;

    bool _continueButtonClicked = false;
    bool _isTournamentFinished = false;

    /// <summary>
    /// Set in Awake, and the last instance awakened wins.
    /// </summary>
    static TournamentFixureUI _instance;
    public static TournamentFixureUI Instance { get { return _instance; } }

    public override void Awake()
    {
        base.Awake();
        _instance = this;
        // Replaces any inspector-assigned list with the texts found under the group A container.
        round1Texts = new List<Text>(GlobalHelper.FindChildGameObject(transform, "GroupAFirstRound").GetComponentsInChildren<Text>());
        round2Texts = new List<Text>(GlobalHelper.FindChildGameObject(transform, "GroupASecondRound").GetComponentsInChildren<Text>());

        groupBRound1Texts = new List<Text>(GlobalHelper.FindChildGameObject(transform, "GroupBFirstRound").GetComponentsInChildren<Text>());
        groupBRound2Texts = new List<Text>(GlobalHelper.FindChildGameObject(transform, "GroupBSecondRound").GetComponentsInChildren<Text>());

        List<Mask> mask = new List<Mask>(GlobalHelper.FindChildGameObject(transform, "GroupAFirstRound").GetComponentsInChildren<Mask>());
        // Only Images on GameObjects that carry a Mask are collected, in hierarchy order.
        FillImageLists(mask, groupARound1Images);

        mask = new List<Mask>(GlobalHelper.FindChildGameObject(transform, "GroupASecondRound").GetComponentsInChildren<Mask>());
        FillImageLists(mask, groupARound2Images);

        mask = new List<Mask>(GlobalHelper.FindChildGameObject(transform, "GroupBFirstRound").GetComponentsInChildren<Mask>());
        FillImageLists(mask, groupBRound1Images);

        mask = new List<Mask>(GlobalHelper.FindChildGameObject(transform, "GroupBSecondRound").GetComponentsInChildren<Mask>());
        FillImageLists(mask, groupBRound2Images);

        // Group B follows group A, so with four slots per group a player list of eight fills group
        // A from indices 0–3 and group B from indices 4–7.
        round1Texts.AddRange(groupBRound1Texts);
        round2Texts.AddRange(groupBRound2Texts);

        groupARound1Images.AddRange(groupBRound1Images);
        groupARound2Images.AddRange(groupBRound2Images);

    }
    void OnEnable()
    {
        TournamentManager.FillTournamentFixure();
        // Cleared on every enable so Continue works again each time the screen reopens.
        _continueButtonClicked = false;
    }

    void FillImageLists(List<Mask> masks, List<Image> imageList)
    {
        foreach (Mask mask in masks)
        {
            imageList.Add(mask.gameObject.GetComponent<Image>());
        }
    }

    public override void OnClick(Button button)
    {
        base.OnClick(button);
        switch (button.name)
        {
            case "Continue":
                // Guards against repeated clicks doing the action twice.
                if (!_continueButtonClicked)
                {
                    // Set by the final-match fill, so after a winner is shown Continue leaves the
                    // tournament.
                    if (_isTournamentFinished)
                    {
                        SingleTon<GameManager>.Instance.LoadLevel(Scenes.MainMenu);
                        SingleTon<GameManager>.Instance.FinishedTournament();
                    }
                    else
                        SingleTon<TournamentManager>.Instance.StartTournament();
                    _continueButtonClicked = true; 
                }
                break;
        }
    }

    public void FillTournamentFixureList(int roundID, List<Players> players)
    {
        switch (roundID)
        {
            // Both the texts and the images are filled by index, so the player list order must
            // match the slot order built in Awake.
            case (int)TournamentManager.RoundID.Round1:
                FillTexts(round1Texts, players);
                FillImages(groupARound1Images, players);
                break;
            case (int)TournamentManager.RoundID.Round2:
                FillTexts(round2Texts, players);
                FillImages(groupARound2Images, players);
                break;
            // The final-round lists come from the inspector and are not filled in Awake.
            case (int)TournamentManager.RoundID.FinalRound:
                FillTexts(finalRoundTexts, players);
                FillImages(finalRoundImages, players);
                break;
            case (int)TournamentManager.RoundID.FinalMatch:
                {
                    // players[0] is taken as the winner.
                    winnerTextBG.SetActive(true);
                    // players[0] is taken as the winner; the prize of 750 coins is only paid when
                    // it is the human's fighter, and only on the first fill of the winner.
                    if (players[0] == SingleTon<GameManager>.Instance.player1)
                    {
                        winnerText.text = "You have won the Tournament.....";
                        // The prize is paid only while the tournament is not yet marked finished,
                        // so a second fill of the winner pays nothing more.
                        if (!_isTournamentFinished)
                        {
                            Debug.LogWarning("Added Coins");
                            SingleTon<GameManager>.Instance.AddCoins(750);
                        }
                    }
                    else
                        winnerText.text = GetPlayerName(players[0]) + " won the tournament....";

                    winnerImage.gameObject.SetActive(true);
                    SetUpIconFor(players[0]);
                    // From here on, Continue loads the main menu.
                    _isTournamentFinished = true;
                }
                break;
        }
    }

    void FillTexts(List<Text> texts, List<Players> playersList)
    {
        // An empty list leaves the texts unchanged. A list longer than the text list would index
        // past its end.
        if (playersList.Count > 0)
        {
            for (int i = 0; i < playersList.Count; i++)
            {
                texts[i].text = GetPlayerName(playersList[i]);
            }
        }
    }

    void FillText(Text text, List<Players> playersList)
    {
        text.text = GetPlayerName(playersList[0]);

    }

    /// <summary>
    /// Maps each fighter to a display name, and any other value becomes "Player".
    /// </summary>
    string GetPlayerName(Players playerID)
    {
        switch (playerID)
        {
            case Players.David:
                return "David";
            case Players.Rana:
                return "Rana";
            case Players.Monty:
                return "Monty";
            case Players.Gama:
                return "Gama";
            case Players.Khaleed:
                return "Khaleed";
            case Players.TheHammer:
                return "The Hammer";
            case Players.Ronnie:
                return "Ronnie";
            case Players.Luca:
                return "Luca";
            default:
                return "Player";
        }
    }

    void FillImages(List<Image> Images, List<Players> playersList)
    {
        for (int i = 0; i < playersList.Count; i++)
        {
            Debug.Log("list of players " + playersList[i]);
            // The resource path is built from the enum name; for example, Players.TheHammer loads
            // "TournamentIcons/TheHammer".
            Images[i].sprite = Resources.Load<Sprite>("TournamentIcons/" + playersList[i]);
        }
    }

    void SetUpIconFor(Players player)
    {
        switch (player)
        {
            case Players.David:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/David");
                break;
            case Players.Monty:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Monty");
                break;
            case Players.Rana:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Rana");
                break;
            case Players.Khaleed:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Khaleed");
                break;
            case Players.TheHammer:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/TheHammer");
                break;
            case Players.Gama:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Gama");
                break;
            case Players.Ronnie:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Ronnie");
                break;
            case Players.Luca:
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/Luca");
                break;
            default:
                // Any fighter not listed gets David's icon.
                winnerImage.sprite = Resources.Load<Sprite>("TournamentIcons/David");
                break;
        }
    }
}
