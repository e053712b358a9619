using System.Collections;
using System.Collections.Generic;
using Privador.UI;
using Privador;
using UnityEngine;
using UnityEngine.UI;
using Privador.GameConsts;
using Privador.GameConsts.Enums;
using PrivadorPlugin;
using UnityEngine.EventSystems;
using Privador.GooglePlayIAP;
using Privador.GameData;
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
using UnityEngine.Advertisements;
#endif
public class ArcadeScreen : UIScreen
{
    public GameObject player1Stats;
    public GameObject player2Stats;
    public GameObject lock1;
    public GameObject lock2;
    public GameObject lockPressedForInaPP;
    string[] listOfPlayers = { "David", "Monty", "Rana", "Khaleed", "Hammer", "Gama", "Ronnie", "Luca" };
    private string player1Selected;
    private string player2Selected;
    public GameObject player1Models;
    public GameObject player2Models;
    public List<UICharacter> firstPlayerChars = new List<UICharacter>();
    public List<UICharacter> secondPlayerChars = new List<UICharacter>();
    Text name1;
    Text name2;
    Text coinsText;
    int player1;
    int player2;
    int currentTickerCoins;
    int targetTickerCoins;
    Button fightButton;
    Vector3 rotPlayer1From;
    Vector3 rotPlayer1To;
    Vector3 rotPlayer2From;
    Vector3 rotPlayer2To;
    bool isPlayer1RotatedClockwise;
    bool isPlayer1RotatedAntiClockwise;
    bool isPlayer2RotatedClockwise;
    bool isPlayer2RotatedAntiClockwise;
    bool player1Unlockpressed;
    bool player2Unlockpressed;
    int[] charactersCoins = { 2500, 5000, 10000, 20000 };

     public List<GoogleSkuInfo> googleProductInfo = new List<GoogleSkuInfo>(); 
    private bool isFightButtonPressed {get; set;}

    public Toggle soundButton;
    float time1;
    float time2;
    bool _isInitial = false;
    public Shader playerShader;
    public Shader sideShader;
    public Shader lockShader;
    GameObject popUp;
    public GameObject dailyQuest;
    Text questDisplay;
    Image questImage;
    Color clr;
    YesEventDelegate yesEventCallBack;

    static ArcadeScreen _instance;
    static string _TwitterURL = "http://www.game-studio.example/brothersGame/socialshare.php?s=twitter";
    public static ArcadeScreen GetInstance()
    {
        return _instance;
    }
    public override void Awake()
    {
        Debug.Log ( "system date time and year " + System.DateTime.Now.Date );
        if (_instance == null)
        {
            _instance = this;
        }
        base.Awake();
        onEscape = delegate {};
        if (!SaveManager.HasKey("UnlockedCharacters"))
        {
            SaveManager.SetString("UnlockedCharacters", "1_1_1_1_0_0_0_0");
        }
        Debug.Log("unlocked players ");
        firstPlayerChars = new List<UICharacter>(player1Models.GetComponentsInChildren<UICharacter>(true));
        secondPlayerChars = new List<UICharacter>(player2Models.GetComponentsInChildren<UICharacter>(true));
        sideShader = Shader.Find("Mobile/VertexLit");

        playerShader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
        lockShader = Shader.Find("Standard");
        name1 = GlobalHelper.FindChildGameObject(this.transform, "Player1Name", true).GetComponent<Text>();
        name2 = GlobalHelper.FindChildGameObject(this.transform, "Player2Name", true).GetComponent<Text>();
        coinsText = transform.Find("Panel/CoinsText/ArcadeText").GetComponent<Text>();
        fightButton = transform.Find("Panel/Fight").GetComponent<Button>();
        popUp = transform.Find("Panel/PopUp").gameObject;
        questDisplay = dailyQuest.transform.FindChild("DailyChallenge/Image/Text").GetComponent<Text>();
        questImage = dailyQuest.transform.FindChild("DailyChallenge").GetComponent<Image>();
        clr = questDisplay.color;
        CheckScreenResolution();
        _isInitial = true;
    }
    void InitializePlayers()
    {
        if(_isInitial)
        {
            player1 = 0;
            player2 = 1;
            player1Models.transform.eulerAngles = new Vector3(0, 0, 0);
            player2Models.transform.eulerAngles = new Vector3(0, 0, 0);
            rotPlayer1To = player1Models.transform.eulerAngles;
            rotPlayer2To = player2Models.transform.eulerAngles;

            if (lock1)
            {
                lock1.SetActive(false);
            }
            if (lock2)
            {
                lock2.SetActive(false);
            }
        }
        else
        {
            player1 = MainMenu.Instance.ArcadePlayer1Index;
            player2 = MainMenu.Instance.ArcadePlayer2Index;
        }

        Debug.Log("rit to"+rotPlayer1To);
        player1Selected = listOfPlayers[player1];  // this piece of code assigns player name according to index on screen
        player2Selected = listOfPlayers[player2];
        SetShader(playerShader, firstPlayerChars[player1].gameObject); // this sets the shader for the current player and the one beside it
        SetShader(sideShader, firstPlayerChars[GetNextIndex(player1)].gameObject);
        SetShader(playerShader, secondPlayerChars[player2].gameObject);
        SetShader(sideShader, secondPlayerChars[GetNextIndex(player2)].gameObject);
        EnablePlayers(player1, GetNextIndex(player1), firstPlayerChars);   // this enables the current player and the one beside it
        EnablePlayers(player2, GetNextIndex(player2), secondPlayerChars);   // this enables the current player and the one beside it
        name1.text = listOfPlayers[player1]; // this is to change labels
        name2.text = listOfPlayers[player2];
        DisplayStats(player1Stats, player1);
        DisplayStats(player2Stats, player2);
        LoadPlayer1(player1);  // this pushes Gameobject enum to gamemanager during first use or if load player wants it
        LoadPlayer2(player2);
        _isInitial = false;
    }

    int GetNextIndex(int index)
    {
        if (index == listOfPlayers.Length - 1)
            return 0;
        else
            return index + 1;
    }

    private void OnEnable()
    {
        OnEnableLoadPlayers();
        InitializePlayers();

        if (EventSystem.current)
        {
            soundButton.isOn = SingleTon<AudioManager>.Instance.MuteMusic;
        }
    }

    void Start()
    {
        coinsText.text = SaveManager.GetInt("TotalCoins").ToString();
        if (LevelSelection.GetInstance() != null)
        {
            LevelSelection.GetInstance().player1Enabled = true;
            LevelSelection.GetInstance().player2Enabled = true;
            LevelSelection.GetInstance().ShowFightButtonLvlSel();
        }
        Debug.Log("quest" + questDisplay.text);
        soundButton.isOn = SingleTon<AudioManager>.Instance.MuteMusic;
        Debug.Log("prduct info" + googleProductInfo.ToString());
    }
    public override void Update()
    {
        // ray cast for collision
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(transform.position, fwd, 10f))
            print("There is something in front of the object!");

        base.Update();
        if (SingleTon<QuestManager>.Instance.IsQuestDataAvailable)
        {
            questDisplay.text = SingleTon<QuestManager>.Instance.GetCurrentQuestDescription();
            clr.a = 1.0f;
            questDisplay.color = clr;
            questImage.color = clr;
        }
        else
        {
            questDisplay.text = "Quest Not Available";
            clr.a = 0.47058824f;
            questDisplay.color = clr;
            questImage.color = clr;
        }
    }
    void EnablePlayers(int index1, int index2, List<UICharacter> listOfChars)
    {
        if (index1 == listOfChars.Count - 1)
            index2 = 0;

        SetShader(playerShader, listOfChars[index1].gameObject);
        SetShader(sideShader, listOfChars[index2].gameObject);
        if (listOfChars == firstPlayerChars)
        {
            DisplayStats(player1Stats, index1);
            name1.text = listOfPlayers[index1];
        }

        else
        {
            DisplayStats(player2Stats, index1);
            name2.text = listOfPlayers[index1];
        }
        for (int i = 0; i < listOfChars.Count; i++)
        {
            if (i == index1 || i == index2)
            {
                
                listOfChars[i].EnablePlayer(true);
                if (i == index1)
                {
                    listOfChars[i].SetToIdle(true);
                }
                else
                {
                    listOfChars[i].SetToIdle(false);
                }
            }
            else
            {
                listOfChars[i].EnablePlayer(false);
            }
        }
    }
    IEnumerator Rotate(GameObject playersObj, Vector3 toRotation, float time)
    {
        float t = 0.0f;
        float rate = 1.0f / time;
        Quaternion fromRotation = playersObj.transform.rotation;
        Quaternion toRot = Quaternion.Euler(toRotation);
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            playersObj.transform.rotation = Quaternion.Lerp(fromRotation, toRot, t);
            yield return null;
        }
        playersObj.transform.rotation = toRot;
    }
    IEnumerator RotatePlayer1()
    {
        float t = 0.0f;
        float rate = 0.2f;
        isPlayer1RotatedClockwise = false;
        isPlayer1RotatedAntiClockwise = false;

        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            player1Models.transform.rotation = Quaternion.Lerp(player1Models.transform.rotation, Quaternion.Euler(rotPlayer1To), t);
            yield return null;
        }
        time1 = 0.0f;
    }
    IEnumerator RotatePlayer2()
    {
        float t = 0.0f;
        float rate = 0.2f;
        while (t < 0.07)
        {
            t += Time.deltaTime * rate;
            rotPlayer2From = Vector3.Lerp(rotPlayer2From, rotPlayer2To, t);
            player2Models.transform.eulerAngles = rotPlayer2From;
            yield return null;
        }
        isPlayer2RotatedClockwise = false;
        isPlayer2RotatedAntiClockwise = false;
        time2 = 0.0f;
    }

    public override void OnClick(Button button)
    {
        base.OnClick(button);
        switch (button.name)
        {
            case "Fight":
                SingleTon<GameManager>.Instance.gameType = GameConsts.Enums.GameType.Arcade;
                SingleTon<GameManager>.Instance.LoadLevel();
                isFightButtonPressed = true;
                PrivadorAnalytics.GetInstance().LogEvent("Arcade : player 1 = " + SingleTon<GameManager>.Instance.player1 + " player 2 = " + SingleTon<GameManager>.Instance.player2);
                PrivadorAnalytics.GetInstance().LogEvent("Arcade fight button pressed");
                break;
            case "RightArrow":
                Player1RightSwipe();
                break;
            case "LeftArrow":
                Player1LeftSwipe();
                break;
            case "LeftArrow1":
                Player2RightSwipe();
                break;
            case "RightArrow1":
                Player2LeftSwipe();
                break;
            case "Facebook":
                SingleTon<PrivadorFb>.Instance.FbShare();
                PrivadorAnalytics.GetInstance().LogEvent("Facebook button pressed");
                break;
            case "Twitter":
                Application.OpenURL(_TwitterURL);
                Debug.Log("twitter button pressed");
                PrivadorAnalytics.GetInstance().LogEvent("Twitter button pressed");
                break;
            case "UnlockPlayer1":
                Debug.Log("Player1" + player1);
                CheckForEnoughCoins(player1, lock1);
                player1Unlockpressed = true;
                player2Unlockpressed = false;
                break;
            case "UnlockPlayer2":
                CheckForEnoughCoins(player2, lock2);
                player2Unlockpressed = true;
                player1Unlockpressed = false;
                break;
            case "Btn_Credits":
                if (CreditsScreen.Instance)
                    CreditsScreen.Instance.EnableScreen(true);
                break;

        }

    }
    void CheckForEnoughCoins(int playerIndex, GameObject playerLockObject)
    {
        switch (listOfPlayers[playerIndex])
        {
            case "Hammer":
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(charactersCoins[0]))
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this character?", YesEvent, NoEvent);
                else
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 1.0f);
                break;
            case "Gama":
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(charactersCoins[1]))
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this character?", YesEvent, NoEvent);
                else
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 1.0f);
                break;

            case "Ronnie":
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(charactersCoins[2]))
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this character?", YesEvent, NoEvent);
                else
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 1.0f);
                break;
 
           case "Luca":
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(charactersCoins[3]))
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this character?", YesEvent, NoEvent);
                else
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 1.0f);
                break;
        }
    }


    public void Player1RightSwipe()
    {
        if (player1 < listOfPlayers.Length - 1)
            player1++;
        else
            player1 = 0;
        if (listOfPlayers[player1] == player2Selected)
        {
            rotPlayer1To.y += 90;
            if (player1 == listOfPlayers.Length - 1)
                player1 = 0;
            else
                player1++;
        }
        else
            rotPlayer1To.y += 45;
        lock1.SetActive(false);
        EnablePlayers(player1, player1 + 1, firstPlayerChars);
        if (!IsCharacterUnlocked(player1))
        {
            lock1.SetActive(true);
            setPlayerLockText(player1, lock1);
            LevelSelection.GetInstance().player1Enabled = false;
            LevelSelection.GetInstance().ShowFightButtonLvlSel();
        }
        else
        {
            LoadPlayer1(player1);
            LevelSelection.GetInstance().player1Enabled = true;
            //check for player 2
            if (!IsCharacterUnlocked(player2))
            {
                LevelSelection.GetInstance().player2Enabled = false;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
            else
            {
                LevelSelection.GetInstance().player2Enabled = true;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
        }
        player1Selected = listOfPlayers[player1];

        StartCoroutine(Rotate(player1Models, rotPlayer1To, 0.2f));

    }
    public void Player1LeftSwipe()
    {
        if (player1 == 0)
            player1 = listOfPlayers.Length - 1;
        else
            player1--;
        if (listOfPlayers[player1] == player2Selected)
        {
            rotPlayer1To.y += -90;
            if (player1 == 0)
                player1 = listOfPlayers.Length - 1;
            else
                player1--;
        }
        else
            rotPlayer1To.y += -45;


        lock1.SetActive(false);
        EnablePlayers(player1, player1 + 1, firstPlayerChars);
        if (!IsCharacterUnlocked(player1))
        {
            lock1.SetActive(true);
            setPlayerLockText(player1, lock1);
            LevelSelection.GetInstance().player1Enabled = false;
            LevelSelection.GetInstance().ShowFightButtonLvlSel();
        }
        else
        {
            LoadPlayer1(player1);
            LevelSelection.GetInstance().player1Enabled = true;
            if (!IsCharacterUnlocked(player2))
            {
                LevelSelection.GetInstance().player2Enabled = false;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
            else
            {
                LevelSelection.GetInstance().player2Enabled = true;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
        }
        player1Selected = listOfPlayers[player1];
        StartCoroutine(Rotate(player1Models, rotPlayer1To, 0.2f));
    }
    public void Player2RightSwipe()
    {
        if (player2 < listOfPlayers.Length - 1)
            player2++;
        else
            player2 = 0;
        if (listOfPlayers[player2] == player1Selected)
        {
            rotPlayer2To.y -= 90;
            if (player2 == listOfPlayers.Length - 1)
                player2 = 0;
            else
                player2++;
        }
        else
            rotPlayer2To.y -= 45;
        lock2.SetActive(false);
        EnablePlayers(player2, player2 + 1, secondPlayerChars);
        if (!IsCharacterUnlocked(player2))
        {
            lock2.SetActive(true);
            setPlayerLockText(player2, lock2);
            LevelSelection.GetInstance().player2Enabled = false;
            LevelSelection.GetInstance().ShowFightButtonLvlSel();
        }
        else
        {
            LoadPlayer2(player2);
            LevelSelection.GetInstance().player2Enabled = true;
            if (!IsCharacterUnlocked(player1))
            {
                LevelSelection.GetInstance().player1Enabled = false;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
            else
            {
                LevelSelection.GetInstance().player1Enabled = true;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
        }
        player2Selected = listOfPlayers[player2];

        StartCoroutine(Rotate(player2Models, rotPlayer2To, 0.2f));
    }
    public void Player2LeftSwipe()
    {
        if (player2 == 0)
            player2 = listOfPlayers.Length - 1;
        else
            player2--;
        if (listOfPlayers[player2] == player1Selected)
        {
            rotPlayer2To.y += 90;
            if (player2 == 0)
                player2 = listOfPlayers.Length - 1;
            else
                player2--;
        }
        else
            rotPlayer2To.y += 45;
        lock2.SetActive(false);
        EnablePlayers(player2, player2 + 1, secondPlayerChars);
        if (!IsCharacterUnlocked(player2))
        {
            lock2.SetActive(true);
            setPlayerLockText(player2, lock2);
            LevelSelection.GetInstance().player2Enabled = false;
            LevelSelection.GetInstance().ShowFightButtonLvlSel();
        }
        else
        {
            LoadPlayer2(player2);
            LevelSelection.GetInstance().player2Enabled = true;
            if (!IsCharacterUnlocked(player1))
            {
                LevelSelection.GetInstance().player1Enabled = false;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
            else
            {
                LevelSelection.GetInstance().player1Enabled = true;
                LevelSelection.GetInstance().ShowFightButtonLvlSel();
            }
        }
        player2Selected = listOfPlayers[player2];
        StartCoroutine(Rotate(player2Models, rotPlayer2To, 0.2f));
    }
    public override void OnValueChange(bool value, Toggle toggle)
    {
        base.OnValueChange(value, toggle);
        SingleTon<AudioManager>.Instance.MuteMusic = SingleTon<AudioManager>.Instance.MuteSFX = value;
        string toggleValue = "";
        if (value)
            toggleValue = "ON";
        else
            toggleValue = "OFF";
        SaveManager.SetBool("MuteMusic", value);
        PrivadorAnalytics.GetInstance().LogEvent("Settings button pressed and is in " + toggleValue + " state");

    }
    void UnlockPlayers(int playerNum, GameObject playerLockObject)
    {
        switch (listOfPlayers[playerNum])
        {
            case "Hammer":
                playerLockObject.SetActive(false);
                SingleTon<GameManager>.Instance.AddCoins(-charactersCoins[0]);
                CharacterUnlocked(Players.TheHammer);
                if (playerLockObject.name == "UnlockPlayer1")
                {
                    if (IsCharacterUnlocked(player2))
                    {
                        LevelSelection.GetInstance().player1Enabled = true;
                        LevelSelection.GetInstance().ShowFightButtonLvlSel();
                        LoadPlayer1(player1);    // this is to load player after purchase  -something changed here 01/07/16
                        SetShader(playerShader, firstPlayerChars[player1].gameObject);
                    }
                    else
                    {
                        LevelSelection.GetInstance().player1Enabled = true;
                        LevelSelection.GetInstance().ShowFightButtonLvlSel();
                    }
                }
                else if (playerLockObject.name == "UnlockPlayer2")
                {
                    if (IsCharacterUnlocked(player1))
                    {
                        LevelSelection.GetInstance().player2Enabled = true;
                        LevelSelection.GetInstance().ShowFightButtonLvlSel();
                        LoadPlayer2(player2);
                        SetShader(playerShader, secondPlayerChars[player2].gameObject);
                    }
                    else
                    {
                        LevelSelection.GetInstance().player2Enabled = true;
                        LevelSelection.GetInstance().ShowFightButtonLvlSel();
                    }
                }
                break;
            case "Gama":
                playerLockObject.SetActive(false);
                SingleTon<GameManager>.Instance.AddCoins(-charactersCoins[1]);
                CharacterUnlocked(Players.Gama);
				if (playerLockObject.name == "UnlockPlayer1")
				{
					if (IsCharacterUnlocked (player2))
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, firstPlayerChars[player1].gameObject);
						LoadPlayer1(player1);    // this is to load player after purchase  -something changed here 01/07/16
					}
					else
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}   
				else if (playerLockObject.name == "UnlockPlayer2")
				{
					if (IsCharacterUnlocked (player1))
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, secondPlayerChars[player2].gameObject);
						LoadPlayer2(player2);
					}
					else
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}
                break;
            case "Ronnie":
                playerLockObject.SetActive(false);
                SingleTon<GameManager>.Instance.AddCoins(-charactersCoins[2]);
                CharacterUnlocked(Players.Ronnie);
				if (playerLockObject.name == "UnlockPlayer1")
				{
					if (IsCharacterUnlocked (player2))
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, firstPlayerChars[player1].gameObject);
						LoadPlayer1(player1);    // this is to load player after purchase  -something changed here 01/07/16
					}
					else
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}   
				else if (playerLockObject.name == "UnlockPlayer2")
				{
					if (IsCharacterUnlocked (player1))
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, secondPlayerChars[player2].gameObject);
						LoadPlayer2(player2);
					}
					else
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}
                break;
            case "Luca":
                playerLockObject.SetActive(false);
                SingleTon<GameManager>.Instance.AddCoins(-charactersCoins[3]);
                CharacterUnlocked(Players.Luca);
                Debug.Log("plyaer 1 index " + player1);
				if (playerLockObject.name == "UnlockPlayer1")
				{
					if (IsCharacterUnlocked (player2))
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, firstPlayerChars[player1].gameObject);
						LoadPlayer1(player1);    // this is to load player after purchase  -something changed here 01/07/16
					}
					else
					{
						LevelSelection.GetInstance().player1Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}    
				else if (playerLockObject.name == "UnlockPlayer2")
				{
					if (IsCharacterUnlocked (player1))
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
						SetShader(playerShader, secondPlayerChars[player2].gameObject);
						LoadPlayer2(player2);
					}
					else
					{
						LevelSelection.GetInstance().player2Enabled = true;
						LevelSelection.GetInstance().ShowFightButtonLvlSel();
					}
				}
                break;

        }
    }
    void setPlayerLockText(int playerNum, GameObject playerLockObject)
    {
        playerLockObject.transform.Find("RS_sym").gameObject.SetActive(false);
        playerLockObject.transform.Find("Image").gameObject.SetActive(true);
        switch (listOfPlayers[playerNum])
        {
            case "Hammer":
                playerLockObject.transform.Find("Text").GetComponent<Text>().text = charactersCoins[0].ToString();
                break;
            case "Gama":
                playerLockObject.transform.Find("Text").GetComponent<Text>().text = charactersCoins[1].ToString();
                break;
            case "Ronnie":
                playerLockObject.transform.Find("Text").GetComponent<Text>().text = charactersCoins[2].ToString();
                break;
            case "Luca":
                playerLockObject.transform.Find("Text").GetComponent<Text>().text = charactersCoins[3].ToString();
                break;
        }
    }
    public void LoadPlayer1(int player1)
    {
        Players selectedPlayer = firstPlayerChars[player1].playerName;
        SingleTon<GameManager>.Instance.player1 = selectedPlayer;
        Debug.Log("load player1 :" + selectedPlayer + " " + SingleTon<GameManager>.Instance.player1);
        
    }

    public void LoadPlayer2(int player2)
    {
        Players selectedPlayer = secondPlayerChars[player2].playerName;
        SingleTon<GameManager>.Instance.player2 = selectedPlayer;
        Debug.Log("load player2 :" + selectedPlayer + " " +SingleTon<GameManager>.Instance.player2);
    }

    public void CharacterUnlocked(Players PlayerName)
    {
        string[] charStates = SaveManager.GetString("UnlockedCharacters").Split('_');
        charStates[(int)PlayerName-1] = "1";
        string UnlockedCharacters = "1_1";
        for (int i = 2; i < charStates.Length; i++)
        {
            UnlockedCharacters = UnlockedCharacters + "_" + charStates[i];
        }
        SaveManager.SetString("UnlockedCharacters", UnlockedCharacters);
    }

    void OnDisable()
    {
        if (player2Models)
            player2Models.SetActive(false);
        if (player1Models)
            player1Models.SetActive(false);
        Debug.Log("destoryed ");

        if (MainMenu.Instance)
        {
            MainMenu.Instance.ArcadePlayer1Index = player1;
            MainMenu.Instance.ArcadePlayer2Index = player2;
        }

    }
    void OnEnableLoadPlayers()
    {
        player1Models.SetActive(true);
        player2Models.SetActive(true);
    }

    void SetShader(Shader shaderApplied, GameObject player)
    {
        Debug.Log("Player object passed is : " + player.name);
        Renderer body = GlobalHelper.FindChildGameObject(player.transform, "Body_geo", true).GetComponent<Renderer>();
        Renderer gloves = GlobalHelper.FindChildGameObject(player.transform, "Gloves_geo", true).GetComponent<Renderer>();
        Renderer shorts = GlobalHelper.FindChildGameObject(player.transform, "Short_geo", true).GetComponent<Renderer>();
        if (player.name.Contains("Khaleed"))
        {
            Renderer hair = GlobalHelper.FindChildGameObject(player.transform, "AI_hair_03", true).GetComponent<Renderer>();
            hair.material.shader = shaderApplied;
        }
        body.material.shader = shaderApplied;
        gloves.material.shader = shaderApplied;
        shorts.material.shader = shaderApplied;
    }
    bool IsCharacterUnlocked(int playerIndex)
    {
        string[] charStates = SaveManager.GetString("UnlockedCharacters").Split('_');
        if (charStates[playerIndex] == "1")
        {
            return true;
        }
        else
            return false;
    }
    void DisplayStats(GameObject playerStats, int playerNum)
    {
        Players Player = firstPlayerChars[playerNum].playerName;
        for (int i = 0; i < playerStats.transform.childCount; i++)
        {
            float playerVal = 0f;
            GameObject stats = playerStats.transform.GetChild(i).gameObject;
            string[] val = SingleTon<PlayerXPSaveSystem>.Instance.GetAbilityVals(Player, (PlayerAbilities)i + 1);
            StartCoroutine(LerpStatsBar(stats, val[0]));
            stats.transform.FindChild("Text").GetComponent<Text>().text = val[0].ToString();
        }
    }
    IEnumerator LerpStatsBar(GameObject stats, string val)
    {
        float rate = 2.0f;
        float t = 0.0f;
        float currentAmt = stats.transform.FindChild("Image").GetComponent<Image>().fillAmount;
        float targetAmt = System.Convert.ToSingle(val) / PlayerXPSaveSystem.maxLevel;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            stats.transform.FindChild("Image").GetComponent<Image>().fillAmount = Mathf.Lerp(currentAmt, targetAmt, t);
            yield return null;
        }
        stats.transform.FindChild("Image").GetComponent<Image>().fillAmount = targetAmt;
        yield break;
    }

    public void YesEvent()
    {
        Debug.Log("do u want to buy: Yes ");
        if (player1Unlockpressed == true)
        {
            UnlockPlayers(player1, lock1);
            LoadPlayer1(player1);
            player1Unlockpressed = false;
        }
        else if (player2Unlockpressed == true)
        {
            UnlockPlayers(player2, lock2);
            LoadPlayer2(player2);
            player2Unlockpressed = false;
        }
        CheckAchievements();
    }

    public void NoEvent()
    {
        Debug.Log("do u want to buy: No ");
    }

    public void CheckScreenResolution()
    {
        Debug.Log("camera aspect " + Camera.main.aspect);
        if (Camera.main.aspect >= 1.5)
        {
            Camera.main.fieldOfView = 30;
        }
        else
        {
            Camera.main.fieldOfView = 35;
        }
    }

    bool IsAllCharactersUnlocked()
    {
        return !SaveManager.GetString("UnlockedCharacters").Contains("0");
    }

    void CheckAchievements()
    {
        SingleTon<AchievementTracker>.Instance.TrackAchievement("One More", false);
        if (IsAllCharactersUnlocked())
            SingleTon<AchievementTracker>.Instance.TrackAchievement("Massive", false);
    }
   
    public void ConfirmBuy(string productId)
    {
    }
}
