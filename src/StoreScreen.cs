/*
 * Runs the in-game store: power-ups are bought with saved coins, and coin packs through the
 * platform store. Each time the screen is enabled it reloads the coin total and the four power-up
 * counts from SaveManager and fills in the pack images and prices. A power-up button checks the
 * balance and, if it is enough, records the item index and price in fields before asking for
 * confirmation. YesEvent later reads those fields to grant the item and charge the coins. Pack
 * buttons start a store purchase, and ConfirmBuy credits coins by product id.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Privador;
using Privador.UI;
using PrivadorPlugin;


public class StoreScreen : UIScreen, IPointerDownHandler
{
    /// <summary>
    /// Set by the first instance to wake; later instances are not registered.
    /// </summary>
    private static StoreScreen _instance = null;

    private Text totalCoins;
    /// <summary>
    /// One label per power-up, in the order HealthBoost, ExtraDamage, SpecialAttack, DoubleXP.
    /// </summary>
    public Text[] displayText;

    public Sprite[] inAppDisplayImagesForAndroid;

    public Text[] inAppText;

    public GameObject[] rupeeSymbol;

    /// <summary>
    /// Item chosen in OnClick and read by YesEvent after confirmation; amountToDeduct holds its
    /// price.
    /// </summary>
    int powerUpIndex;

    /// <summary>
    /// Coin prices indexed like displayText: HealthBoost 200, ExtraDamage 300, SpecialAttack 400,
    /// DoubleXP 1000.
    /// </summary>
    private int[] powerUpPrice = new int[] { 200, 300, 400, 1000 };
    private int amountToDeduct;

    /// <summary>
    /// Pack prices are only displayed, in inAppText; nothing here charges them.
    /// </summary>
    private int[] inAppPrice = new int[] { 10, 20, 40, 75 };
    private bool isSet;
    private int currentCoins, targetCoins;


    public static StoreScreen GetInstance()
    {
        return _instance;
    }

    public override void Awake()
    {
        base.Awake();
        // The back key only logs on this screen.
        base.onEscape = delegate
        {
            Debug.Log("Achievements OnEscape");
        };

        // The first instance is kept across scene loads.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }
    }

    /// <summary>
    /// Only logs, and only for the HealthBoost button.
    /// </summary>
    void OnPointerUp(Button button)
    {
        switch (button.name)
        {
            case "HealthBoost":
                Debug.Log("health boost on pointer up");
                break;
        }
    }


    /// <summary>
    /// Empty body that satisfies IPointerDownHandler.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
     
    }

    void OnEnable()
    {
        Debug.Log("check store on enable $$$$$$$$$$ " + SaveManager.GetString("PowerUpCount"));
        // Reloaded on every enable so the label shows coins earned or spent elsewhere.
        totalCoins = base.transform.FindChild("Count/CoinsText/StoreText").GetComponent<Text>();
        ChangeText(totalCoins, SaveManager.GetInt("TotalCoins").ToString());
        // Segment i of the saved string goes to displayText[i]; the default 1_1_0_0 gives 1, 1, 0,
        // 0. displayText must not have more entries than there are segments.
        string[] powerUpCounts = SaveManager.GetString("PowerUpCount").Split('_');
        for (int i = 0; i < displayText.Length; i++)
        {
            displayText[i].text = powerUpCounts[i];
        }

        //for android 

        base.transform.Find("StoreItems/Panel/Pack1/Image").GetComponent<Image>().overrideSprite = inAppDisplayImagesForAndroid[0];
        // These four paths must exist under the screen; overrideSprite replaces each pack image
        // with the Android sprite of the same index.
        base.transform.Find("StoreItems/Panel/Pack2/Image").GetComponent<Image>().overrideSprite = inAppDisplayImagesForAndroid[1];
        base.transform.Find("StoreItems/Panel/Pack3/Image").GetComponent<Image>().overrideSprite = inAppDisplayImagesForAndroid[2];
        base.transform.Find("StoreItems/Panel/Pack4/Image").GetComponent<Image>().overrideSprite = inAppDisplayImagesForAndroid[3];



        // inAppText, rupeeSymbol and inAppPrice share one index, so inAppText may hold at most
        // four entries and rupeeSymbol at least as many as inAppText.
        for (int i = 0; i < inAppText.Length; i++)
        {
            inAppText[i].text = inAppPrice[i].ToString();
            rupeeSymbol[i].SetActive(true);
        }

    }

    void Start()
    {

    }

    public void ChangeText(Text UiText, string text)
    {
        UiText.text = text;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void OnClick(Button button)
    {
        base.OnClick(button);
        switch (button.name)
        {
            case "HealthBoost":
                // Each power-up case follows the same steps with its own price index: ask for
                // confirmation when the player can afford it, otherwise show Insufficient coins.
                // The index and price are stored right after the popup opens, before the player
                // can answer.
                int amount = powerUpPrice[0];
                Debug.Log(SingleTon<GameManager>.Instance.HasEnoughCoins(amount));
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(amount))
                {
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this item?", YesEvent, NoEvent);
                    powerUpIndex = 0;
                    amountToDeduct = amount;
                }
                else
                {
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 3);
                }
                break;
            case "ExtraDamage":
                int amount1 = powerUpPrice[1];
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(amount1))
                {
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this item?", YesEvent, NoEvent);
                    powerUpIndex = 1;
                    amountToDeduct = amount1;
                }
                else
                {
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 3);
                }

                break;
            case "SpecialAttack":
                int amount2 = powerUpPrice[2];
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(amount2))
                {
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this item?", YesEvent, NoEvent);
                    powerUpIndex = 2;
                    amountToDeduct = amount2;
                }
                else
                {
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 3);
                }

                break;
            case "DoubleXP":
                int amount3 = powerUpPrice[3];
                if (SingleTon<GameManager>.Instance.HasEnoughCoins(amount3))
                {
                    UIPopUpManager.Instance.ShowPopup("Would you like to buy this item?", YesEvent, NoEvent);
                    powerUpIndex = 3;
                    amountToDeduct = amount3;
                }
                else
                {
                    UIPopUpManager.Instance.ShowPopup("Insufficient coins", 3);
                }

                break;
            case "Pack1":
                Debug.Log("pack1");
                // Pack n buys m_android_products[n - 1]; coins are added in ConfirmBuy, not here.
                PrivadorPlugin.PrivadorStore.GetInstance().purchase(PrivadorPlugin.PrivadorStore.GetInstance().m_android_products[0]);
                break;
            case "Pack2":
                Debug.Log("pack2");
                PrivadorPlugin.PrivadorStore.GetInstance().purchase(PrivadorPlugin.PrivadorStore.GetInstance().m_android_products[1]);
                break;
            case "Pack3":
                Debug.Log("pack3");
                PrivadorPlugin.PrivadorStore.GetInstance().purchase(PrivadorPlugin.PrivadorStore.GetInstance().m_android_products[2]);
                break;
            case "Pack4":
                Debug.Log("pack4");
                PrivadorPlugin.PrivadorStore.GetInstance().purchase(PrivadorPlugin.PrivadorStore.GetInstance().m_android_products[3]);
                break;
        }
    }

    /// <summary>
    /// Maps a purchased product id to its coin reward, for example pack3 adds 10750; unknown ids
    /// add nothing.
    /// </summary>
    public void ConfirmBuy(string productId)
    {
        switch (productId)
        {
            case "com.privador.brothersthegame.pack1":
                SingleTon<GameManager>.Instance.AddCoins(2500);

                PrivadorAnalytics.GetInstance().LogEvent("pack 1 IAB bought");
                break;
            case "com.privador.brothersthegame.pack2":
                SingleTon<GameManager>.Instance.AddCoins(5250);
                PrivadorAnalytics.GetInstance().LogEvent("pack 2 IAB bought ");
                break;
            case "com.privador.brothersthegame.pack3":
                SingleTon<GameManager>.Instance.AddCoins(10750);
                PrivadorAnalytics.GetInstance().LogEvent("pack 3 IAB bought ");
                break;
            case "com.privador.brothersthegame.pack4":
               SingleTon<GameManager>.Instance.AddCoins(27500);
                PrivadorAnalytics.GetInstance().LogEvent("pack 4 IAB bought ");
                break;
        }
    }

    /// <summary>
    /// Grants the recorded power-up: SetPowerUpCount with 1, then AddCoins with the negated price
    /// (HealthBoost: AddCoins(-200)), then the label is re-read from GameManager. The first three
    /// cases also track an achievement; DoubleXP has none.
    /// </summary>
    private void YesEvent()
    {
        switch (powerUpIndex)
        {
            case 0:
                SingleTon<GameManager>.Instance.SetPowerUpCount(GameConsts.Enums.PowerupFlags.HPBooster, 1);
                SingleTon<GameManager>.Instance.AddCoins(-amountToDeduct);
                displayText[0].text = SingleTon<GameManager>.Instance.GetPowerUpCount(GameConsts.Enums.PowerupFlags.HPBooster).ToString();
                // isSet is set only in this case.
                isSet = true;
                SingleTon<AchievementTracker>.Instance.TrackAchievement("Extra Health", false);
                PrivadorAnalytics.GetInstance().LogEvent("Health boost power up bought");
                break;
            case 1:
                SingleTon<GameManager>.Instance.SetPowerUpCount(GameConsts.Enums.PowerupFlags.DamageBooster, 1);
                SingleTon<GameManager>.Instance.AddCoins(-amountToDeduct);
                displayText[1].text = SingleTon<GameManager>.Instance.GetPowerUpCount(GameConsts.Enums.PowerupFlags.DamageBooster).ToString();
                SingleTon<AchievementTracker>.Instance.TrackAchievement("Extra Damage", false);
                PrivadorAnalytics.GetInstance().LogEvent("Extra damage power up bought");
                break;
            case 2:
                SingleTon<GameManager>.Instance.SetPowerUpCount(GameConsts.Enums.PowerupFlags.SpecialAttack, 1);
                SingleTon<GameManager>.Instance.AddCoins(-amountToDeduct);
                displayText[2].text = SingleTon<GameManager>.Instance.GetPowerUpCount(GameConsts.Enums.PowerupFlags.SpecialAttack).ToString();
                SingleTon<AchievementTracker>.Instance.TrackAchievement("Performer", false);
                PrivadorAnalytics.GetInstance().LogEvent("Special Attack power up bought");
                break;
            case 3:
                SingleTon<GameManager>.Instance.SetPowerUpCount(GameConsts.Enums.PowerupFlags.DoubleXP, 1);
                SingleTon<GameManager>.Instance.AddCoins(-amountToDeduct);
                displayText[3].text = SingleTon<GameManager>.Instance.GetPowerUpCount(GameConsts.Enums.PowerupFlags.DoubleXP).ToString();
                PrivadorAnalytics.GetInstance().LogEvent("double XP power up bought");
                break;
        }
        // Runs after the switch, so the purchase quest event fires for any powerUpIndex value.
        SingleTon<QuestManager>.Instance.DoneQuestEvent(GameConsts.Enums.QuestEventType.PurchaseItem);

    }

    /// <summary>
    /// Declining leaves coins and counts unchanged.
    /// </summary>
    private void NoEvent()
    {

    }

    void OnDisable()
    {
        // Logs the saved power-up string as the screen closes.
        Debug.Log("check store disble $$$$$$$$$$ " + SaveManager.GetString("PowerUpCount"));
    }
}
