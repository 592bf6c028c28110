using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene 0, the menu: the menu controller with its panels, the shop scripts on the panels they drive, the Android
/// bridge object and the expiry check.</summary>
public static class MenuScene
{
    public static void Build()
    {
        Inspector.BeginScene();
        Inspector.Add<Camera>("Main Camera").tag = "MainCamera";

        var menu = new GameObject("MenuScreenController");
        menu.AddComponent<AudioSource>();
        var msc = Inspector.Script<MenuScreenController>(menu,
            "highscoreContainer", "startGameContainer", "cardsContainer", "settingsContainer", "creditsContainer", "nameChangeContainer",
            "levelLoadingContainer", "generalActivityIndicator", "infoContainer", "actionContainer", "vipGiftContainer", "everyDayGiftContainer",
            "CZLB", "nameChangeActivity", "highScoreActivity", "friendsOptions", "cardsActivityIndicator", "rateAppOverlay", "haveGfitImage",
            "todayImage", "help", "abort", "pro", "ZQZBjiaoxue", "unicornSpeechBubble");
        msc.unicornSpeechBubble.gameObject.AddComponent<ContentSizeFitter>();
        msc.unicornSpeechBubble.gameObject.AddComponent<Animator>();
        msc.cardsTable.AddComponent<GridLayoutGroup>();
        msc.cardDetailsPanel.gameObject.AddComponent<Button>();
        // The high score row, the card views and the card details panel (hidden until a card is tapped).
        Inspector.Script<HighScoreRow>(msc.highScoreRowPrefab, "highlight");
        msc.cardPrefab.AddComponent<CardUIController>().cardName = Inspector.Add<Text>("cardName", msc.cardPrefab.transform);
        Inspector.Add<Text>("unknownCard", msc.unknownCardPrefab.transform).text = "?";
        Inspector.Script<CardDetailsController>(msc.cardDetailsPanel.gameObject);
        msc.cardDetailsPanel.gameObject.SetActive(false);
        msc.highScoreScrollRect.verticalScrollbar = Inspector.Add<Scrollbar>("verticalScrollbar", msc.highScoreScrollRect.transform);
        msc.getGift.gameObject.AddComponent<IconButton>();
        msc.everyday = msc.everyDayGiftContainer;
        new GameObject("JXTS").transform.SetParent(msc.ZQZBjiaoxue.transform);

        // The upgrades (info) and props (action) panels carry their shop scripts; both send the player to the start-game shop.
        var attributes = Inspector.Script<AttributeUP>(msc.infoContainer, "tips", "level", "weaponImage", "bloodImage", "skillImage",
            "tackImage", "scoreImage", "changeImage");
        attributes.shop = msc.startGameContainer;
        attributes.shopPanel = msc.startGamePanel;
        attributes.introduce.transform.SetParent(attributes.info.transform, false);
        msc.infoContainer.AddComponent<LevelUP>().level = attributes.level;
        var props = Inspector.Script<StartGameBuyProps>(msc.actionContainer, "tips");
        props.shop = msc.startGameContainer;
        props.shopPanel = msc.startGamePanel;

        Inspector.Script<GoldActive>(msc.homeContainer);
        Inspector.Script<ShopGoldActive>(msc.startGameContainer);
        Inspector.Script<BuyGoldButton>(msc.startGameContainer);
        var vip = Inspector.Script<VIPGiftButtonShow>(msc.vipGiftContainer);
        vip.buyVIPGiftButton = msc.VIPButton;
        vip.buyVIPGiftText = msc.VIPButtonText;

        var android = new GameObject("AndroidManager").AddComponent<AndroidManager>();
        android.VIPButton = msc.VIPButton;
        android.VIPButtonText = msc.VIPButtonText;
        android.oneClick = attributes.oneClick;
        // The bridge's upgrade fields are the upgrades panel's own objects.
        android.Level = attributes.level;
        android.introduce = attributes.introduce;
        android.button_1 = System.Array.ConvertAll(attributes.button_1, b => b.gameObject);
        android.btnText = System.Array.ConvertAll(attributes.btnText, t => t.gameObject);
        android.weaponImage = attributes.weaponImage;
        android.bloodImage = attributes.bloodImage;
        android.skillImage = attributes.skillImage;
        android.tackImage = attributes.tackImage;
        android.scoreImage = attributes.scoreImage;
        android.changeImage = attributes.changeImage;
        android.coinImage = attributes.coinImage;
        android.vipTiShi = Inspector.Add<Text>("vipTiShi", msc.vipGiftContainer.transform).gameObject;
        android.vipJiaGeTiShi = Inspector.Add<Text>("vipJiaGeTiShi", msc.vipGiftContainer.transform).gameObject;
        Inspector.Fill(android);

        // The expiry check keeps the date the scene gives it; this host sets none.
        new GameObject("NCProtector").AddComponent<NCProtector>();
    }
}
