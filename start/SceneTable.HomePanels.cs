// The host's table, the song game's home panels: the buttons of BRANELORHomeController (daily quests,
// achievements, trophies, star shop), the rank and sign-up buttons of the web membership, and the
// boxes they open.
using System.Collections.Generic;
using DrariTix;
using UnityEngine;

public static partial class SceneTable
{
	static readonly string[] starProducts = { "COIN_10000", "COIN_25000", "COIN_70000", "COIN_200000" };

	static partial void AddHomePanels(BRANELORHomeController home, Transform anchor)
	{
		Host.Prefabs["UI/panel daily quests list box"] = DailyQuestsBox;
		Host.Prefabs["achievement cell"] = AchievementCell;
		Host.Prefabs["UI/panel achievement list box"] = AchievementsBox;
		Host.Prefabs["trophy cell"] = TrophyCell;
		Host.Prefabs["UI/panel trophy list box"] = TrophiesBox;
		Host.Prefabs["UI/panel star shop"] = StarShopBox;
		Host.Prefabs["UI/panel leaderboard and competition message box"] = LeaderboardAndCompetitionBox;

		// The shop's products (inspector data: the star counts each one charges).
		GameObject products = Host.Make("BD_ProductManager", typeof(BD_ProductManager));
		products.GetComponent<BD_ProductManager>().products = new List<BDProduct>();
		int[] stars = { 100, 300, 1000, 3000 };
		for (int i = 0; i < starProducts.Length; i++)
			products.GetComponent<BD_ProductManager>().products.Add(new BDProduct {
				pr_id = starProducts[i], title = "PRODUCT_TITLE_" + starProducts[i], btnThumbSprite = "shop_star_0" + (i + 1),
				detailImage = "shop_star_detail_0" + (i + 1), detailInfoText = "PRODUCT_DETAIL_STARS", chargeQtyAndroid = stars[i], chargeQtyIOS = stars[i] });
		Host.Make("BD_MembershipChecker", typeof(BD_MembershipChecker));

		Transform menu = Panel("pnlMenu", anchor).transform;
		GameObject go = home.gameObject;
		Button("btnDailyQuests", menu, go, "coDailyQuests", "").gameObject.AddComponent<UIMCSDailyLabel>().keyDaily = "HOME_BTN_DAILY_QUESTS";
		Button("btnAchievements", menu, go, "coOpenAchievement", "").gameObject.AddComponent<UIMCSAchievementsLabel>().keyAchievements = "HOME_BTN_ACHIEVEMENTS";
		Button("btnTrophies", menu, go, "coOpenTrophyList", "").gameObject.AddComponent<UIMCSTrophiesyLabel>().keyTrophiesy = "HOME_BTN_TROPHIES";
		Button("btnStarShop", menu, go, "coOpenStarShop", "Star shop");
		foreach (UIMCSDailyLabel l in menu.GetComponentsInChildren<UIMCSDailyLabel>())
			l.btnLabel = l.transform.Find("Label").GetComponent<UILabel>();
		foreach (UIMCSAchievementsLabel l in menu.GetComponentsInChildren<UIMCSAchievementsLabel>())
			l.btnLabel = l.transform.Find("Label").GetComponent<UILabel>();
		foreach (UIMCSTrophiesyLabel l in menu.GetComponentsInChildren<UIMCSTrophiesyLabel>())
			l.btnLabel = l.transform.Find("Label").GetComponent<UILabel>();

		RankButton rank = Button("btnRank", menu, null, "onClickRank", "").gameObject.AddComponent<RankButton>();
		rank.btnLabel = rank.transform.Find("Label").GetComponent<UILabel>();
		rank.keyRank = "HOME_BTN_RANK";
		RegisterButton register = Button("btnRegister", menu, null, "onClickProfile", "").gameObject.AddComponent<RegisterButton>();
		register.btnLabel = register.transform.Find("Label").GetComponent<UILabel>();
		register.spriteLoading = Sprite("spriteLoading", register.transform, "loading_spinner");
		register.keyLoading = "HOME_BTN_LOADING";
		register.keySignup = "HOME_BTN_SIGNUP";
		register.keyMyProfile = "HOME_BTN_MY_PROFILE";
	}

	// Three cells that take today's three quests in child order.
	static GameObject DailyQuestsBox()
	{
		GameObject root = MessageBox("panel daily quests list box", null, "Daily quests", "", null, "Close",
			typeof(UIMCSMessageBox), typeof(BD_DailyQuestListBox));
		for (int i = 1; i <= 3; i++)
		{
			GameObject go = Host.Make("quest " + i, root.transform, typeof(BD_DailyQuestCell));
			BD_DailyQuestCell cell = go.GetComponent<BD_DailyQuestCell>();
			cell.lblQuestTitle = Label("lblQuestTitle", go.transform, "");
			cell.spriteCleared = Sprite("spriteCleared", go.transform, "icon_cleared");
			Sprite("star", go.transform, "score_star");
			cell.lblRewardCnt = Label("lblRewardCnt", go.transform, "");
		}
		return root;
	}

	static GameObject AchievementsBox()
	{
		GameObject root = MessageBox("panel achievement list box", null, "Achievements", "", null, "Close",
			typeof(UIMCSMessageBox), typeof(BD_AchievementListBox));
		root.GetComponent<BD_AchievementListBox>().cellPrefab = Host.LoadPrefab("achievement cell").GetComponent<BD_AchievementCell>();
		Host.Make("grid", root.transform, typeof(UIGrid)).GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		return root;
	}

	static GameObject AchievementCell()
	{
		GameObject go = Host.Make("achievement cell", typeof(BD_AchievementCell));
		BD_AchievementCell cell = go.GetComponent<BD_AchievementCell>();
		cell.lblQuestTitle = Label("lblQuestTitle", go.transform, "");
		cell.spriteCleared = Sprite("spriteCleared", go.transform, "icon_cleared");
		cell.rewardIcon = Sprite("rewardIcon", go.transform, "");
		cell.rewardCnt = Label("rewardCnt", go.transform, "");
		return go;
	}

	static GameObject TrophiesBox()
	{
		GameObject root = MessageBox("panel trophy list box", null, "Trophies", "", null, "Close",
			typeof(UIMCSMessageBox), typeof(BD_TrophyListBox));
		root.GetComponent<BD_TrophyListBox>().cellPrefab = Host.LoadPrefab("trophy cell").GetComponent<BD_TrophyCell>();
		Host.Make("grid", root.transform, typeof(UIGrid));
		return root;
	}

	static GameObject TrophyCell()
	{
		GameObject go = Host.Make("trophy cell", typeof(BD_TrophyCell));
		BD_TrophyCell cell = go.GetComponent<BD_TrophyCell>();
		cell.rewardIcon = Sprite("rewardIcon", go.transform, "");
		cell.quest_key = Label("quest_key", go.transform, "");
		return go;
	}

	// One tab (stars) and its page: a thumb per product (the first one selected), its details, price and buy button.
	static GameObject StarShopBox()
	{
		GameObject root = MessageBox("panel star shop", null, "Star shop", "", null, "Close", typeof(UIMCSMessageBox), typeof(BD_ShopTab));
		BD_ShopTab shop = root.GetComponent<BD_ShopTab>();
		GameObject tab = Host.Make("tab stars", root.transform, typeof(BoxCollider), typeof(UIToggle), typeof(BD_ShopTabItem));
		tab.GetComponent<UIToggle>().group = 11;
		tab.GetComponent<UIToggle>().onChange.Add(new EventDelegate(shop, "OnToggleTab"));
		Label("Label", tab.transform, "Stars");
		UIPanel page = Panel("panel recharge", root.transform);
		shop.tabs = new UIToggle[] { tab.GetComponent<UIToggle>() };
		shop.panels = new UIPanel[] { page };

		BD_ProductPanel_Recharge recharge = page.gameObject.AddComponent<BD_ProductPanel_Recharge>();
		for (int i = 0; i < starProducts.Length; i++)
		{
			GameObject thumb = Host.Make("product " + starProducts[i], page.transform, typeof(BoxCollider), typeof(UIToggle), typeof(UIButton), typeof(BD_UI_ProductThumb));
			thumb.GetComponent<UIToggle>().group = 12;
			thumb.GetComponent<UIToggle>().startsActive = i == 0;
			thumb.GetComponent<UIButton>().onClick.Add(new EventDelegate(recharge, "onClickProduct"));
			BD_UI_ProductThumb p = thumb.GetComponent<BD_UI_ProductThumb>();
			p.pr_id = starProducts[i];
			p.btnThumb = Sprite("btnThumb", thumb.transform, "shop_star_0" + (i + 1));
			p.lblTitle = Label("lblTitle", thumb.transform, "");
		}
		recharge.detailImage = Sprite("detailImage", page.transform, "");
		recharge.detailText = Label("detailText", page.transform, "");
		recharge.price = Label("price", page.transform, "");
		recharge.btnBuy = Button("btnBuy", page.transform, page.gameObject, "onClickBuy", "Buy");
		return root;
	}

	// Positive opens the leaderboard, the third button the ranking page, negative closes.
	static GameObject LeaderboardAndCompetitionBox()
	{
		GameObject root = MessageBox("panel leaderboard and competition message box", null, "Ranking",
			"See the leaderboard, or this month's singing competition.", "Leaderboard", "Close");
		Button("btnThird", root.transform, root, "onClickBtnThird", "Competition");
		return root;
	}
}
