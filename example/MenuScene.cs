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
        msc.highScoreScrollRect.verticalScrollbar = Inspector.Add<Scrollbar>("verticalScrollbar", msc.highScoreScrollRect.transform);
        msc.getGift.gameObject.AddComponent<IconButton>();
        msc.everyday = msc.everyDayGiftContainer;
        new GameObject("JXTS").transform.SetParent(msc.ZQZBjiaoxue.transform);

        // The upgrades (info) and props (action) panels carry their shop scripts; both send the player to the start-game shop.
        var attributes = Inspector.Script<AttributeUP>(msc.infoContainer, "tips", "level", "weaponImage", "bloodImage", "skillImage",
            "tackImage", "scoreImage", "changeImage");
        attributes.shop = msc.startGameContainer;
        attributes.shopPanel = msc.startGamePanel;
        Inspector.Add<Text>("introduce", attributes.info.transform);
        Inspector.Script<LevelUP>(msc.infoContainer).level = attributes.level;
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
        android.vipTiShi = Inspector.Add<Text>("vipTiShi", msc.vipGiftContainer.transform).gameObject;
        android.vipJiaGeTiShi = Inspector.Add<Text>("vipJiaGeTiShi", msc.vipGiftContainer.transform).gameObject;
        Inspector.Fill(android);

        // The expiry check keeps the date the scene gives it; this host sets none.
        new GameObject("NCProtector").AddComponent<NCProtector>();
    }
}
