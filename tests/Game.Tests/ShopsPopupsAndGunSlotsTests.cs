/*
 * Builds garage, shop-tab, popup, coin and gun-slot UI one component at a time, setting serialized
 * fields before each wakes, then clicks through them and checks texts, coins and saved values. The
 * garage tests run on a bare host holding only LocalizationManager, GarageManager and
 * PlayerManager. The popup, coin and gun-slot tests add their pieces to the full host scene. Texts
 * fills the localization table with the keys a test needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneObjects;

public class ShopsPopupsAndGunSlotsTests
{
    // Fields are set before it wakes.
    private static T Make<T>(params (string, object)[] fields) where T : Component => Make<T>("ui", fields);

    /// <summary>
    /// The object starts inactive with a RectTransform, so each field set by reflection is in place
    /// when the component's Awake runs on SetActive(true).
    /// </summary>
    private static T Make<T>(string name, params (string, object)[] fields) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var made = go.AddComponent<RectTransform>().gameObject.AddComponent<T>();
        Array.ForEach(fields, f => UnityHost.SetField(made, f.Item1, f.Item2));
        go.SetActive(true);
        return made;
    }

    /// <summary>
    /// Deactivates a built component and returns it, for objects that must start hidden.
    /// </summary>
    private static T Off<T>(T made) where T : Component
    {
        made.gameObject.SetActive(false);
        return made;
    }

    /// <summary>
    /// Reads a private field as a Component and reports whether its object is active.
    /// </summary>
    private static bool Shown(object target, string name) => Field<Component>(target, name).gameObject.activeSelf;

    /// <summary>
    /// Keys and texts alternate, and Chunk(2) pairs them. An odd count would leave a last chunk of
    /// one, whose p[1] throws.
    /// </summary>
    private static void Texts(params string[] keysAndTexts) => LocalizationManager.Instance.Set("texts", keysAndTexts.Chunk(2)
        .Select(p => new LocalizationManager.KeyText { key = p[0], text = p[1] }).ToList());

    // The garage's menu: the player's coins and a car on its second colour.
    private static (PlayerManager, GarageManager) Garage()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        Make<LocalizationManager>();
        Texts("0", "Shop");
        var garage = Make<GarageManager>(("playerMenuMoney", new GarageManager.MenuMoney { MoneyText = Make<Text>() }), ("garagePackData", new GarageManager.PackData()));
        // The current car starts on colour 1.
        garage.CurrentCarObject = new PlayerCarWithDecor { GarageIndex = 1, CurrentColorIndex = 1, CurrentColorIndexInResources = 1 };
        // PlayerManager is built last, on the empty save, and starts with the 1000 coins the tests
        // check.
        return (Make<PlayerManager>(), garage);
    }

    private static CarColorItem ColorItem(int cost = 0) =>
        Make<CarColorItem>("Color_" + cost, ("backImage", Make<Image>()), ("mainImage", Make<Image>()), ("costRoot", Make<RectTransform>()), ("costText", Make<Text>()));

    [Fact]
    public void PaintTabPaysForTheClickedColourAndShopItems()
    {
        var (player, garage) = Garage();
        // Colour 0 costs -1, colour 1 has the default cost, and colour 2 is blue at 1500. The
        // three items match them by position.
        var items = new List<CarColorItem> { ColorItem(), ColorItem(), ColorItem(1500) };
        garage.Set("carColorItems", items).Set("carColors", new List<CarColor> { new CarColor { cost = -1 }, new CarColor(), new CarColor { mainColor = Color.blue, cost = 1500 } });
        var tab = Make<ShopTabPaint>(("_allItems", new List<CarColorItem>()), ("paintBtnRoot", Make<RectTransform>()), ("paintCost", Make<Text>()));
        var car = garage.CurrentCarObject;
        int painted = VehicleDecorsData.globalAmount;
        // Selecting the tab fills the items from the colours, so item 2's main image turns blue.
        tab.OnSelectTab();
        Assert.Equal(Color.blue, Field<Image>(items[2], "mainImage").color);
        items[2].OnItemClicked();
        Assert.True(Shown(tab, "paintBtnRoot") && Field<Text>(tab, "paintCost").text == "1500");
        // At 1000 coins the 1500 paint is refused: coins and colour stay. At 5000 it goes through:
        // 3500 is left, shown as "3 500", the car takes colour 2, item 0 reports SelectedIndex 2,
        // the paint button hides, and VehicleDecorsData.globalAmount ends two above its start.
        tab.OnPaintClick();
        Assert.Equal((1000, 1), (player.Coins, car.CurrentColorIndex));
        player.Coins = 5000;
        tab.OnPaintClick();
        Assert.True(player.Coins == 3500 && VehicleDecorsData.globalAmount == painted + 2 && !Shown(tab, "paintBtnRoot"));
        Assert.Equal("3 500", garage.PlayerMenuMoney.MoneyText.text);
        Assert.True(car.CurrentColorIndex == 2 && items[0].SelectedIndex == 2);
        // Colour 1 costs nothing: painting it spends no coins and returns the car to colour 1.
        items[1].OnItemClicked();
        tab.OnPaintClick();
        Assert.Equal((3500, 1), (player.Coins, car.CurrentColorIndex));

        var (cost, text) = (Field<RectTransform>(items[2], "costRoot"), Field<Text>(items[2], "costText"));
        // After deselection and 1.1 s, the paid item's cost badge is shown and scaled above 1.
        // Item 0, costing -1, reads "free" and item 2 reads "1500". Item 2's back image has green
        // 0.635.
        items[0].SelectItem(false);
        items[2].SelectItem(false);
        UnityHost.Run(1.1f);
        Assert.True(cost.gameObject.activeSelf && cost.localScale.x > 1f);
        Assert.Equal("free 1500", Field<Text>(items[0], "costText").text + " " + text.text);
        Assert.Equal(0.635f, Field<Image>(items[2], "backImage").color.g, 3);
        // BounceCost moves the cost text off its zero anchored position within 0.1 s.
        items[2].BounceCost();
        UnityHost.Run(0.1f);
        Assert.NotEqual(Vector2.zero, text.rectTransform.anchoredPosition);
        var mesh = new Mesh();
        // SetDefaults puts the given mesh on the item's filter, the only MeshFilter built in this
        // test.
        Make<CarDecorItem>(("_filter", Make<MeshFilter>())).SetDefaults(default(CarDecorType), mesh, true);
        Assert.Same(mesh, Find<MeshFilter>(m => true)[0].mesh);
    }

    [Fact]
    public void CarsTabPagesOwnedCarsAndUnlock()
    {
        var (player, garage) = Garage();
        Make<HowToPlay>();
        var pages = new List<CarSelectPage>();
        var items = new List<CarSelectItem>();
        for (int i = 0; i < 3; i++)
        {
            // Pages 0 to 2 cost 0, 2000 and 4000 to unlock, and the tab receives only pages 0 and
            // 1. Items go to slots 0, 0 and 1 with slot orders 2, 1 and 2, each costing 3000.
            pages.Add(Make<CarSelectPage>(("id", i), ("unlockCost", 2000 * i), ("itemsContent", Make<RectTransform>()), ("itemsHealthBonuses", new List<int> { 0, 10 })));
            items.Add(Make<CarSelectItem>(("slotId", i / 2), ("carSlotOrder", 2 - i % 2), ("unlockCost", 3000), ("lockRoot", Make<RectTransform>())));
        }
        garage.Set("carSelectItems", items);
        // One owned car with assembly order 1 is added, and item 1 is expected to be the unlocked
        // item. FreeCars lists 1 and 2.
        garage.GaragePackData.PlayerCars.Add(new PlayerCarWithDecor { PowerupIndex = -2, GarageAssemblyOrder = 1 });
        PlayerData.GetData().FreeCars = new List<int> { 1, 2 };
        var t = new List<Text> { Make<Text>(), Make<Text>(), Make<Text>(), Make<Text>() };
        var snap = Make<ScrollSnapRect>();
        var tab = Make<ShopTabCars>(("pageName", t[0]), ("totalHealthUp", t[1]), ("pageHintText", t[2]), ("carCostText", t[3]), ("healthRoot", Make<RectTransform>()),
            ("buttonsRoot", Make<RectTransform>()), ("unlockBtnRoot", Make<RectTransform>()), ("hintsRoot", Make<RectTransform>()),
            ("_scrollSnap", snap), ("_contentLayoutGroup", Make<HorizontalLayoutGroup>()), ("_pageItems", pages.GetRange(0, 2)));
        tab.OnSelectTab();
        // The expected order follows slot, then slot order: item 1 (slot 0, order 1), item 0 (slot
        // 0, order 2), then item 2 (slot 1).
        Assert.Equal(new[] { items[1], items[0], items[2] }, snap.Items);
        Assert.True(items[0].PageCarOrder == 2 && items[0].transform.parent == pages[0].ItemsContent);
        Assert.True(items[1].IsUnlock && pages[0].IsUnlock && !items[0].IsUnlock && Shown(tab, "buttonsRoot"));
        // "Shop" comes from the one localization entry, keyed "0", and page 0's health bonus reads
        // 10%.
        Assert.Equal("Shop 10%", t[0].text + " " + t[1].text);
        // On page 1 the hint and cost texts read "Shop\n2000" together, 2000 being page 1's unlock
        // cost, and the unlock button shows.
        snap.OnPageChanged(1);
        Assert.Equal("Shop\n2000", t[2].text + t[3].text);
        Assert.True(Shown(tab, "unlockBtnRoot"));
        // 1000 coins cannot pay the unlock. At 5000 it takes 2000, page 1's cost rather than the
        // item's 3000, adds a second owned car, and drops 2 from FreeCars.
        tab.OnUnlockRandomCarClick();
        Assert.Equal(1000, player.Coins);
        player.Coins = 5000;
        tab.OnUnlockRandomCarClick();
        Assert.True(player.Coins == 3000 && garage.GaragePackData.PlayerCars.Count == 2);
        Assert.Equal(new List<int> { 1 }, PlayerData.GetData().FreeCars);
        tab.OnAddCoinsClick();
        Assert.Equal(1, PlayerPrefs.GetInt("allCustomizationClicked"));

        // Three hundred random car events must cover every PlayerCarType except None among the
        // cars added after the first.
        for (int i = 0; i < 300; i++)
            garage.RandomCarEvent(null);
        Assert.Equal(Enum.GetValues<PlayerCarType>().Where(x => x != PlayerCarType.None).Order(),
            garage.GaragePackData.PlayerCars.Skip(1).Select(c => c.type).Distinct().Order());
    }

    [Fact]
    public void PopupsShowQueueAndClose()
    {
        HostScene();
        CameraController.Instance.enabled = false; // its slow motion is not what this test times
        var manager = GUIPopupManager.Instance;
        var (fade, root) = (Field<Image>(manager, "fade"), Field<Transform>(manager, "popupsRoot"));
        var item = Make<RectTransform>();
        // Rate is registered with a transition that moves its child in from one unit down over 0.3
        // s, and it stays inactive until shown.
        var rate = Off(Make<GUIPopup>(("id", PopupId.Rate), ("transitions", new List<ScreenItemTransition> { new ScreenItemTransition { item = item, hidePosition = Vector3.down, time = 0.3f } })));
        item.SetParent(rate.transform);
        Field<List<GUIPopup>>(manager, "popups").Add(rate);
        var buttons = UIController.Instance.transform.GetChild(0);
        var events = new List<string>();
        Action<PopupId> showed = id => events.Add("show " + id), closed = id => events.Add("close " + id);
        GUIPopupManager.OnPopupShowed += showed;
        GUIPopupManager.OnPopupClosed += closed;
        // The second Settings request, with null args, adds no second popup: after 0.5 s the root
        // holds one child and the fade is black at 0.7 alpha.
        manager.ShowPopupWithId(PopupId.Settings, new PopupArgs());
        manager.ShowPopupWithId(PopupId.Settings, null);
        UnityHost.Run(0.5f);
        var settings = manager.CurrentPopup;
        Assert.True(root.childCount == 1 && fade.gameObject.activeSelf && fade.color.Equals(new Color(0f, 0f, 0f, 0.7f)));
        // Rate, requested while Settings is up, counts as current or queued and hides the UI
        // buttons. Half a second later Settings is destroyed and Rate's child has reached zero.
        manager.ShowPopupWithId(PopupId.Rate, null);
        Assert.True(manager.IsCurrentOrQueued(PopupId.Rate) && !buttons.gameObject.activeSelf);
        UnityHost.Run(0.5f);
        Assert.True(settings == null && manager.CurrentPopup.transform.GetChild(0).localPosition == Vector3.zero);
        manager.CloseCurrentPopup();
        UnityHost.Run(0.5f);
        GUIPopupManager.OnPopupShowed -= showed;
        GUIPopupManager.OnPopupClosed -= closed;
        // The event order shows Rate is shown only after Settings closes. Once Rate closes, the
        // fade hides and the buttons return.
        Assert.Equal(new[] { "show Settings", "close Settings", "show Rate", "close Rate" }, events);
        Assert.True(manager.CurrentPopup == null && !fade.gameObject.activeSelf && buttons.gameObject.activeSelf);
    }

    /// <summary>
    /// Returns the components of type T that match; FindObjectsOfType skips inactive objects.
    /// </summary>
    private static T[] Find<T>(Predicate<T> match) where T : Component => Array.FindAll(UnityEngine.Object.FindObjectsOfType<T>(), match);

    [Fact]
    public void CoinsTextsAndNotices()
    {
        HostScene();
        CameraController.Instance.enabled = false; // its slow motion is not what this test times
        var canvas = GUIPopupManager.Instance.transform;
        // r holds the coin template (named "coin"), the finish target, the world-coins target, two
        // notices and a text template. The last three start inactive.
        var r = new[] { Make<RectTransform>("coin"), Make<RectTransform>(), Make<RectTransform>(), Off(Make<RectTransform>()), Off(Make<RectTransform>()), Off(Make<Text>()).rectTransform };
        Array.ForEach(r, x => x.SetParent(canvas));
        r[0].gameObject.AddComponent<Image>();
        bool On(int i) => r[i].gameObject.activeSelf;
        var gems = Make<GemsCollect>(("coinTemplateLink", r[0]), ("coinTemplateFinish", r[1]), ("worldCoinsFinish", r[2]), ("notEnoughMoney", r[3]), ("adNotReadyText", r[4]), ("textTemplateLink", r[5].GetComponent<Text>()));
        int called = 0;
        // Four effects start together: coins flying from the world-coins target with a callback, a
        // "-25" damage text, and both notices anchored at the finish target.
        gems.SpawnCoinsFrom(r[2], () => called++);
        gems.SpawnTextInWorld(Vector3.zero, 25f);
        gems.NoEnoughMoneyText(r[1]);
        gems.AdNotReadyText(r[1]);
        // At 0.9 s the red damage text has risen above zero and the not-enough-money notice is
        // still hidden. By 1.1 s the text is destroyed and both notices are up.
        UnityHost.Run(0.9f);
        var damage = Find<Text>(t => t.text == "-25")[0];
        Assert.True(damage.color.Equals(Color.red) && damage.transform.localPosition.y > 0f && !On(3));
        UnityHost.Run(0.2f);
        Assert.True(damage == null && On(3) && On(4));
        // By 1.6 s the notices and the "I NEED MORE" text are hidden again. By 5.6 s the coin
        // callback has run once and no coin clones remain.
        var text = Find<Text>(t => t.text == "I NEED MORE")[0];
        UnityHost.Run(0.5f);
        Assert.False(On(3) || On(4) || text.gameObject.activeSelf);
        UnityHost.Run(4f);
        Assert.True(called == 1 && Find<Image>(i => i.name == "coin(Clone)").Length == 0);

        PlayerPrefs.SetInt("gemsAmount", 5);
        UnityEngine.Random.InitState(0); // the last coin lands first
        var landed = (0, 0);
        // The callback reads the saved gems and the world-coins target's child count when the
        // coins land. The test expects 0 gems, two children, and no active object named coin left.
        gems.SpawnWorldCoins(new Vector3(0f, 0f, 10f), () => landed = (PlayerPrefs.GetInt("gemsAmount"), r[2].childCount));
        UnityHost.Run(3f);
        Assert.True(landed == (0, 2) && Find<Image>(i => i.name == "coin").Length == 0);
    }

    private static UnlockGunSlot Slot(GunType type, bool tutorial, bool allowed = true)
    {
        // The slot root's Image also serves as the video wait's normal and loading image.
        var img = Make<Image>();
        var slot = Make<UnlockGunSlot>(("slotRoot", img.rectTransform), ("boosterName", Make<Text>()), ("boosterValue", Make<Text>()), ("freeTakeButtonRoot", Off(Make<RectTransform>())),
            ("videoTakeButtonRoot", Off(Make<RectTransform>())), ("unlockTextFields", new List<Text> { Make<Text>(), Make<Text>(), Make<Text>() }), ("waitForVid", Make<VideoWait>(("mainButton", Make<Button>()), ("normalImage", img.transform), ("loadingImage", img.transform))));
        // The weapon type "LASER" is shown through the localization key "unlock_type_laser", which
        // the test sets.
        slot.SetGunData(new GunConfig { type = type, Stars = 3, GunName = "Gun", Allowed = allowed, WeaponType = new WeaponType { Type = "LASER" } }, tutorial);
        return slot;
    }

    [Fact]
    public void GunSlotsShowAndGiveGunsForFree()
    {
        HostScene();
        Texts("unlock_type_laser", "Laser");
        var guns = GunsManager.Instance;
        // Slot 0 holds a gun that is not allowed, slot 1 is the tutorial slot, slot 2 is a normal
        // slot, and slot 3 starts inactive.
        var slots = new[] { Slot(GunType.Plasmagun, false, false), Slot(GunType.Minigun, true), Slot(GunType.ZBeam, false), Off(Slot(GunType.Plasmagun, false)) };
        var go = Off(Make<RectTransform>());
        var root = Make<UnlockGunSlotRoot>(("_gunSlots", new List<UnlockGunSlot>(slots)), ("continueRoot", go));
        Array.ForEach(slots, s => s.SlotsRoot = root);
        Assert.Equal("Gun Laser", Field<Text>(slots[0], "boosterName").text + " " + Field<Text>(slots[0], "boosterValue").text);
        Assert.Equal(new Color(133f / 255f, 185f / 255f, 199f / 255f), Field<RectTransform>(slots[0], "slotRoot").GetComponent<Image>().color);
        // For the gun that is not allowed, neither the lose check nor a video take unlocks it, and
        // the video button stays hidden.
        slots[0].CheckLoseItem();
        slots[0].VideoTake();
        Assert.False(Shown(slots[0], "videoTakeButtonRoot") || guns.IsGunUnlocked(GunType.Plasmagun));

        UnityEngine.Random.InitState(0);
        // Taking the tutorial gun for free unlocks Minigun without spending coins and shows slot
        // 2's free button. Slot 3, inactive, shows its own button only 0.25 s later.
        slots[1].FreeTake();
        Assert.True(guns.IsGunUnlocked(GunType.Minigun) && Shown(slots[2], "freeTakeButtonRoot") && !Shown(slots[3], "freeTakeButtonRoot"));
        Assert.Equal(1000, PlayerManager.Instance.Coins);
        UnityHost.Run(0.25f);
        Assert.True(Shown(slots[3], "freeTakeButtonRoot"));

        // Three clicks on the tutorial slot show the continue root. A free take on slot 2
        // afterwards unlocks nothing and hides both its button and the continue root.
        for (int i = 0; i < 3; i++) root.OnTuturSlotClicked();
        Assert.True(go.gameObject.activeSelf);
        UnityEngine.Random.InitState(0);
        slots[2].FreeTake();
        Assert.False(guns.IsGunUnlocked(GunType.ZBeam) || Shown(slots[2], "freeTakeButtonRoot") || go.gameObject.activeSelf);
        // With reward type Hard and an ad ready, the video take only shows the win placement. With
        // Light it unlocks ZBeam, still without spending coins.
        GlobalController.WatchRewardType = RewardPuzzleWinType.Hard;
        _AD.API.SetReady(true);
        slots[2].VideoTake();
        Assert.Equal(new[] { GlobalConfig.rewardVideo_Win_Placement }, _AD.API.ShownPlacements);
        GlobalController.WatchRewardType = RewardPuzzleWinType.Light;
        slots[2].VideoTake();
        Assert.True(guns.IsGunUnlocked(GunType.ZBeam) && PlayerManager.Instance.Coins == 1000);
    }
}
