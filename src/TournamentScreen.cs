/*
 * Runs the tournament entry screen. It shows two 3D fighter models and lets the player pick one by
 * clicking its collider. The chosen fighter is drawn with playerShader and the other with
 * sideShader. Fight starts a tournament match and charges 500 coins. OnEnable resets the pick to
 * David, fills both stat panels, shows the coin total and gates Fight on tutorial completion and
 * coin balance. OnDisable hides the models and sets isDisableSet, so the next OnEnable reapplies
 * shaders. The screen also handles share buttons, credits and a sound toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Privador;
using Privador.GameConsts.Enums;
using Privador.UI;
using PrivadorPlugin;

public class TournamentScreen : UIScreen {
    public GameObject tournamnetModels;
    bool isDavidSelected = false;
    bool isMontySelected = false;
    public Button fightButton;

    public GameObject player1Stats;
    public GameObject player2Stats;

    public Shader playerShader;
    public Shader sideShader;
    public Shader lockShader;
    public Toggle soundButton;

    Text coinsText;
    bool isDisableSet = false;

    /// <summary>
    /// Opened by the Twitter button.
    /// </summary>
    private static string _TwitterURL = "http://www.game-studio.example/brothersGame/socialshare.php?s=twitter";

    public List<UICharacter> tournamentPlayers = new List<UICharacter> ();


    void OnEnable()
    {
        tournamnetModels.SetActive (true);
        // Each time the screen opens, the selection starts on David.
        SingleTon<GameManager>.Instance.player1 = Players.David;
        fightButton.interactable = true;
        DisplayStats(player1Stats, Players.David);
        DisplayStats(player2Stats, Players.Monty);

        // Passing true includes inactive children.
        tournamentPlayers = new List<UICharacter>(tournamnetModels.GetComponentsInChildren<UICharacter>(true));

        coinsText = transform.Find("Panel/CoinsText/TournamentText").GetComponent<Text>();
        coinsText.text = SaveManager.GetInt("TotalCoins").ToString();

        foreach (var character in tournamentPlayers)
        {
            character.SetToIdle(true);
        }

        // Reapplies the shaders currently held in the fields, before the lookups below replace
        // them.
        if (isDisableSet)
        {
            SetShader(0, playerShader, tournamnetModels);
            SetShader(1, sideShader, tournamnetModels);
            isDisableSet = false;
        }

        // Overwrites the inspector-assigned shaders with shaders found by name.
        sideShader = Shader.Find("Mobile/VertexLit");
        playerShader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
        lockShader = Shader.Find("Standard");

        // Child 0 is David's model and child 1 is Monty's, matching the click handling in Update.
        SetShader(0, playerShader, tournamnetModels);
        SetShader(1, sideShader, tournamnetModels);

        if (!SaveManager.GetBool("TutorialDone"))
        {
            fightButton.interactable = false;
            // Dismissing the popup clicks the first main-menu button.
            UIPopUpManager.Instance.ShowPopup("Finish one Arcade fight to enter Tournament.", () => MainMenu.Instance.OnClick(MainMenu.Instance.menuButtons[0]));

        }

        // Recomputed after the popup, so both tutorial completion and 500 coins are needed.
        fightButton.interactable = SaveManager.GetBool("TutorialDone") && SingleTon<GameManager>.Instance.HasEnoughCoins(500);
        soundButton.isOn = SingleTon<AudioManager>.Instance.MuteMusic;

    }

    void EnableFightButton()
    {
        fightButton.interactable = SingleTon<GameManager>.Instance.HasEnoughCoins(500);
    }


    void Start()
    {
        SingleTon<GameManager>.Instance.FinishedTournament();
    }

    public override void Update()
    {
        base.Update();

        // Fighter selection is unavailable until the tutorial is done.
        if (!SaveManager.GetBool("TutorialDone")) return;

        if (Input.GetMouseButtonDown(0))
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.Log("Mouse button: " + r.origin + "  " + r.direction);
            RaycastHit rch;
            // Selection relies on 3D colliders whose GameObject names match the fighter names.
            if (Physics.Raycast(r.origin, r.direction, out rch))
            {
                string colliderHit = rch.collider.name;
                Debug.Log("Ray hit something " + colliderHit);
                switch (colliderHit)
                {
                    case "David":
                        // Only switches from the other fighter, so clicking the current pick
                        // changes nothing.
                        if (SingleTon<GameManager>.Instance.player1 == Players.Monty)
                        {
                            SingleTon<GameManager>.Instance.player1 = Players.David;
                            fightButton.interactable = true;

                            SetShader(0, playerShader, tournamnetModels);
                            SetShader(1, sideShader, tournamnetModels);
                        }
                        break;
                    case "Monty":
                        if (SingleTon<GameManager>.Instance.player1 == Players.David)
                        {
                            SingleTon<GameManager>.Instance.player1 = Players.Monty;
                            fightButton.interactable = true;

                            SetShader(1, playerShader, tournamnetModels);
                            SetShader(0, sideShader, tournamnetModels);
                        }
                        Debug.Log("tournament monty");
                        break;

                }
            }
            // After any click, Fight depends on coins alone and overrides the true set above.
            fightButton.interactable = SingleTon<GameManager>.Instance.HasEnoughCoins(500);
        }

    }

    public override void OnClick(Button button)
    {
        base.OnClick(button);

        switch (button.name)
        {

            case "Fight":
                if (SingleTon<GameManager>.Instance.player1 != Players.None)
                {
                    SingleTon<GameManager>.Instance.gameType = GameType.Tournament;
                    SingleTon<GameManager>.Instance.InitializeTournamentLocations();
                    SingleTon<GameManager>.Instance.StartTournamentMatch();
                    // The 500-coin charge matches the HasEnoughCoins(500) gate that enabled Fight.
                    SingleTon<GameManager>.Instance.AddCoins(-500);
                    PrivadorAnalytics.GetInstance().LogEvent("Tournament player 1 selected = "+SingleTon<GameManager>.Instance.player1.ToString());
                    PrivadorAnalytics.GetInstance().LogEvent("Tournamnet fight button pressed");
                }
                break;

            case "Facebook":
                SingleTon<PrivadorFb>.Instance.FbShare();
                PrivadorAnalytics.GetInstance().LogEvent("Facebook button pressed");
                break;

            case "Twitter":
                Application.OpenURL(_TwitterURL);
                PrivadorAnalytics.GetInstance().LogEvent("Twitter button pressed");
                break;
            case "Btn_Credits":
                if (CreditsScreen.Instance) CreditsScreen.Instance.EnableScreen(true);
                break;
        }
    }

    public override void OnValueChange(bool value, Toggle toggle)
    {
        base.OnValueChange(value, toggle);
        // One toggle mutes both music and effects. isOn mirrors MuteMusic, so "ON" in the event
        // means muted.
        SingleTon<AudioManager>.Instance.MuteMusic = SingleTon<AudioManager>.Instance.MuteSFX = value;

        string state;
        if (value)
        {
            state = "ON";
        }
        else
        {
            state = "OFF";
        }
        PrivadorAnalytics.GetInstance().LogEvent("Settings button pressed and is in " + state + " state");
    }


    private void SetShader(int playerNum, Shader shaderApplied, GameObject player)
    {
        // Unity's Renderer.material returns a per-renderer instance, so only this model's
        // materials change.
        Renderer bodyRenderer = player.transform.GetChild(playerNum).FindChild("Model/Model/Geometry/Body_geo").GetComponent<Renderer>();
        Renderer glovesRenderer = player.transform.GetChild(playerNum).FindChild("Model/Model/Geometry/Gloves_geo").GetComponent<Renderer>();
        Renderer shortsRenderer = player.transform.GetChild(playerNum).FindChild("Model/Model/Geometry/Short_geo").GetComponent<Renderer>();

        bodyRenderer.material.shader = shaderApplied;
        glovesRenderer.material.shader = shaderApplied;
        shortsRenderer.material.shader = shaderApplied;
    }

    private void DisplayStats(GameObject playerStats, Players player)
    {
        for (int i = 0; i < playerStats.transform.childCount; i++)
        {
            GameObject statsBar = playerStats.transform.GetChild(i).gameObject;
            // Child i shows ability i + 1; for example, three children show abilities 1, 2 and 3.
            // val[0] holds the level as a string.
            string[] val = SingleTon<PlayerXPSaveSystem>.Instance.GetAbilityVals(player, (PlayerAbilities)(i + 1));
            StartCoroutine(LerpStatsBar(statsBar, val[0]));
            statsBar.transform.FindChild("Text").GetComponent<Text>().text = val[0].ToString();
        }
    }

    IEnumerator LerpStatsBar(GameObject stats, string val)
    {
        // A rate of 2 makes the animation last about half a second.
        float rate = 2.0f;
        float t = 0.0f;
        float currentAmt = stats.transform.FindChild("Image").GetComponent<Image>().fillAmount;
        // The level is turned into a fill fraction; for example, "5" with a max level of 10 gives
        // 0.5. A non-numeric string throws.
        float targetAmt = System.Convert.ToSingle(val) / PlayerXPSaveSystem.maxLevel;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            stats.transform.FindChild("Image").GetComponent<Image>().fillAmount = Mathf.Lerp(currentAmt, targetAmt, t);
            yield return null;
        }
        // Snaps to the exact target, since t can overshoot 1.
        stats.transform.FindChild("Image").GetComponent<Image>().fillAmount = targetAmt;

    }
    void OnDisable()
    {
        // Unity's null check also covers an already destroyed object.
        if (tournamnetModels)
            tournamnetModels.SetActive (false);
        Debug.Log("Player set" + SingleTon<GameManager>.Instance.player1);
        // Tells the next OnEnable to reapply shaders first.
        isDisableSet = true;
    }
}
