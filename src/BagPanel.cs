/*
 * Drives the bag screen, which has three tabs: guns, beat arms and a paid shop. Awake finds each
 * list row by child index and wires its buttons once. OnEnable pauses the game and redraws
 * ownership, equip state and stars from DataManager's save fields. Buying a gun spends coins, or
 * starts a Payment purchase whose callback adds coins or grants the gun. Equip and tab actions
 * update the saved indices, the highlighted row and the PlayerModel preview. The panel also
 * advances the bag tutorial steps through the teach panel.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;

public class BagPanel : MonoBehaviour {
    /// <summary>
    /// Static handle set in Awake; the most recently awakened panel overwrites it.
    /// </summary>
    public static BagPanel Self;

    public PlayerModel PlayerModelScript;
    public Button BagPanelReturnBtn;
    public TitleItemClass[] TitleItems;
    public Transform GunListParentTF;
    GunListClass[] GunLists;
    /// <summary>
    /// Set to 0 by field initialisation and not used afterwards in this class.
    /// </summary>
    int ShowGunI;
    int ShowBeatArmI;
    public Transform BeatArmListParentTF;
    BeatArmListClass[] BeatArmLists;
    public Transform ShopListParentTF;
    [System.NonSerialized]
    public BagPanelTitleEnum CurBagPanelTitleEnum;
    /// <summary>
    /// Armed by SetStartTeachBag1 and cleared by Update once TempTeachDragListTime runs out, so the
    /// drag hint fires at most once per panel instance.
    /// </summary>
    bool IsTeachDragList=false;
    /// <summary>
    /// Seconds left before the drag hint; it is never reset, so re-arming after it expires fires
    /// the hint on the next frame.
    /// </summary>
    float TempTeachDragListTime = 4;
    public GunItemClass[] GunItems;
    public ShopItemClass[] ShopItems;

    public Button GiftBtn;

    [System.Serializable]
    public class TitleItemClass {
        public GameObject ListObj;
        /// <summary>
        /// Index 0 is the clickable tab button wired in Start; index 1 is the selected-state image.
        /// </summary>
        public GameObject[] SwitchObjs = new GameObject[2];
    }
    public class GunListClass {
        public GameObject EquipOnObj;
        public Button EquipOffBtn;
        public Button AttributeBtn;
        public Button BuyBtn;
        public GameObject BgOnObj;
        public GameObject BgOffObj;
        public GameObject[] StarObjs = new GameObject[5];
    }
    public class BeatArmListClass {
        public GameObject EquipOnObj;
        public Button EquipOffBtn;
        public Button AttributeBtn;       
        public Text GainText;
        public GameObject BgOnObj;
        public GameObject BgOffObj;
        public GameObject[] StarObjs = new GameObject[5];
    }

    [System.Serializable]
    public class ShopItemClass {
        public ShopItemEnum ShopItemType;
        public int PriceNum;
        public int GainNum;
    }
    [System.Serializable]
    public class GunItemClass {
        public int PriceNum;
        public bool IsRmb;
    }
    public enum ShopItemEnum {
        Coin,
        Shiled
    }
    private void Awake() {
        Self = this;
        // Rows are looked up by name, so the children under each list parent must be named "0",
        // "1", … with no gaps, or Find returns null and the next line throws.
        GunLists = new GunListClass[GunListParentTF.childCount];
        for (int i=0;i<GunLists.Length;i++) {
            GunLists[i] = new GunListClass();
            Transform ChildTF = GunListParentTF.Find(i + "");
            // Copy the loop counter so that each lambda captures its own row index instead of the
            // shared loop variable.
            int DelegateI = i;
            ChildTF.GetComponent<Button>().onClick.AddListener(() => SetShowWeapon(DelegateI));

            GunLists[i].EquipOnObj = ChildTF.Find("EquipOn").gameObject;
            GunLists[i].EquipOffBtn = ChildTF.Find("EquipOff").GetComponent<Button>();
            GunLists[i].EquipOffBtn.onClick.AddListener(() => SetEquipGun(DelegateI));

            GunLists[i].AttributeBtn = ChildTF.Find("AttributeButton").GetComponent<Button>();
            GunLists[i].AttributeBtn.onClick.AddListener(() => SetWeaponAttribute(DelegateI));
            GunLists[i].BuyBtn = ChildTF.Find("BuyButton").GetComponent<Button>();
            GunLists[i].BgOnObj = ChildTF.Find("BG_ON").gameObject;
            GunLists[i].BgOffObj = ChildTF.Find("BG").gameObject;
            Transform StarTF = ChildTF.Find("Star").Find("StarY");
            // StarObjs holds five entries, so a StarY node with more than five children throws
            // here.
            for (int p=0;p<StarTF.childCount;p++) {
                GunLists[i].StarObjs[p] = StarTF.GetChild(p).gameObject;
            }
            GunLists[i].BuyBtn.onClick.AddListener(() => SetBuyGun(DelegateI));
        }
        BeatArmLists = new BeatArmListClass[BeatArmListParentTF.childCount];
        for (int i=0;i<BeatArmLists.Length;i++) {
            BeatArmLists[i] = new BeatArmListClass();
            Transform ChildTF = BeatArmListParentTF.Find(i + "");
            int DelegateI = i;
            // Clicking a beat arm row calls the same SetShowWeapon as a gun row; which list gets
            // highlighted depends on CurBagPanelTitleEnum, and the beat arm tab sets it to
            // BeatArm.
            ChildTF.GetComponent<Button>().onClick.AddListener(() => SetShowWeapon(DelegateI));

            BeatArmLists[i].EquipOnObj = ChildTF.Find("EquipOn").gameObject;
            BeatArmLists[i].EquipOffBtn = ChildTF.Find("EquipOff").GetComponent<Button>();
            BeatArmLists[i].EquipOffBtn.onClick.AddListener(() => SetEquipBeatArm(DelegateI));
            BeatArmLists[i].AttributeBtn = ChildTF.Find("AttributeButton").GetComponent<Button>();
            BeatArmLists[i].AttributeBtn.onClick.AddListener(() => SetWeaponAttribute(DelegateI));
            BeatArmLists[i].GainText = ChildTF.Find("Text").GetComponent< Text>();
            BeatArmLists[i].BgOnObj = ChildTF.Find("BG_ON").gameObject;
            BeatArmLists[i].BgOffObj = ChildTF.Find("BG").gameObject;
            Transform StarTF = ChildTF.Find("Star").Find("StarY");
            for (int p = 0; p < StarTF.childCount; p++) {
                BeatArmLists[i].StarObjs[p] = StarTF.GetChild(p).gameObject;
            }
        }
        // ShopItems is indexed by child position, so it needs at least as many entries as
        // ShopListParentTF has children.
        for (int i=0;i<ShopListParentTF.childCount;i++) {
            Transform ChildTF = ShopListParentTF.Find(i + "");
            switch (ShopItems[i].ShopItemType) {
                case ShopItemEnum.Coin:
                    ChildTF.Find("BuyText").GetComponent<Text>().text = ShopItems[i].GainNum + "金币";
                    ChildTF.Find("PriceText").GetComponent<Text>().text = ShopItems[i].PriceNum + "元";
                    break;
                case ShopItemEnum.Shiled:
                    ChildTF.Find("BuyText").GetComponent<Text>().text = ShopItems[i].GainNum + "护盾";
                    ChildTF.Find("PriceText").GetComponent<Text>().text = ShopItems[i].PriceNum + "元";                   
                    break;
            }
            int DelegateI = i;
            ChildTF.Find("BuyButton").GetComponent<Button>().onClick.AddListener(() => SetBuyShopItem(DelegateI));
        }
    }
    private void OnEnable() {
        // On first activation Awake has already built GunLists and BeatArmLists, so the refresh
        // calls below can index them. Start has not run yet at this point.
        UIManager.Self.SetGamePause(true);
        SetUiButton();
        SetUiStar();
        // Each time the panel opens it returns to the gun tab, which previews the equipped gun.
        SetUiTitleItem(0);
        #region 鎴橀ゥ澶у摝 绀煎寘
        // The gift button is shown only while gun 8 is unowned; GainGun hides it again when that
        // gun is bought.
        if (DataManager.Self.SaveIsGainGuns[8]) {
            GiftBtn.gameObject.SetActive(false);
        } else {
            GiftBtn.gameObject.SetActive(true);
        }
        #endregion
    }
    // Use this for initialization
    void Start () {
        BagPanelReturnBtn.onClick.AddListener(SetBagPanelReturn);
        #region 鎴橀ゥ澶у摝 绀煎寘
        GiftBtn.onClick.AddListener(SetShowGiftPanel);
        #endregion
        for (int i=0;i<TitleItems.Length;i++) {
            int DelegateI = i;
            TitleItems[i].SwitchObjs[0].GetComponent<Button>().onClick.AddListener(() => SetUiTitleItem(DelegateI));
        }
        // Listeners are added in Start rather than OnEnable, so they attach only once, however
        // often the panel is reopened.
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag);
        SetStartTeachBag1();
    }
    private void OnDisable() {
        UIManager.Self.WeaponUpPanelScript.gameObject.SetActive(false);
        UIManager.Self.SetGamePause(false);
    }
    // Update is called once per frame
    void Update() {
        if (IsTeachDragList) {//打开背包4秒后提示滑动列表产看其他武器
            // Uses the unscaled delta, so the countdown does not depend on the time scale while
            // the panel is open.
            TempTeachDragListTime -= DataManager.UnscaledDeltaTime;
            if(TempTeachDragListTime <= 0) {
                IsTeachDragList = false;
                UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag1);
            }
        }
    }
    #region      区域
    void SetBuyGun(int itemI) {
        // In the coin path, SetUseCoin is expected to deduct the price and return true when the
        // balance covers it. Otherwise a coin pack sized to the shortfall is bought, and
        // PayBuyGunUseCoin retries the purchase with the gun index as FunctionI.
        if (!GunItems[itemI].IsRmb) {
            if (DataManager.Self.SetUseCoin(GunItems[itemI].PriceNum)) {
                GainGun(itemI);
            } else {
                Payment.Self.SetBuy(GetPayCoinIndex(DataManager.Self.GetLackCoinNum(GunItems[itemI].PriceNum)), PayBuyGunUseCoin, itemI);
            }
        } else {//用人民币购买
            // Only guns 6, 7 and 8 have a direct payment index; any other gun flagged IsRmb starts
            // no purchase.
            if (itemI == 6) {
                Payment.Self.SetBuy(2, PayBuyGunUseRmb, 6);
            } else if (itemI == 7) {
                Payment.Self.SetBuy(3, PayBuyGunUseRmb, 7);
            } else if (itemI == 8) {
                Payment.Self.SetBuy(4, PayBuyGunUseRmb, 8);
            }
        }
        // The teach step and the save run whatever the purchase outcome, even while a payment
        // callback is still pending.
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag);
        DataManager.Self.SetSaveData();
    }
    /// <summary>
    /// Marks the gun owned and switches its row to the owned-but-unequipped state; the equipped
    /// marker is set only by SetEquipGun.
    /// </summary>
    public void GainGun(int itemI) {
        DataManager.Self.SaveIsGainGuns[itemI] = true;
        GunLists[itemI].BuyBtn.gameObject.SetActive(false);
        GunLists[itemI].AttributeBtn.gameObject.SetActive(true);
        GunLists[itemI].EquipOnObj.SetActive(false);
        GunLists[itemI].EquipOffBtn.gameObject.SetActive(true);
        DataManager.Self.SetSaveData();
        // Gun 8 is the gift unlock, so owning it hides the gift button on both the chapter-select
        // panel and this panel.
        if (DataManager.Self.SaveIsGainGuns[8]) {
            UIManager.Self.SelectCapterPanelScript.GiftBtn.gameObject.SetActive(false);
            UIManager.Self.BagPanelScript.GiftBtn.gameObject.SetActive(false);
        }
    }
    void PayBuyGunUseCoin(PayParameterClass payFunctionParameter) {
        if (payFunctionParameter.IsPay) {
            // Credits the coins from the pack that was bought, then attempts the deduction again.
            // If even the largest pack does not cover the price, SetUseCoin fails and no gun is
            // granted.
            SetAddCoinWithPay(payFunctionParameter.PayI);
            if (DataManager.Self.SetUseCoin(GunItems[payFunctionParameter.FunctionI].PriceNum)) {
                GainGun(payFunctionParameter.FunctionI);
            }
        }
    }
    void PayBuyGunUseRmb(PayParameterClass payFunctionParameter) {
        if (payFunctionParameter.IsPay) {
            GainGun(payFunctionParameter.FunctionI);
        }
    }
    void SetBagPanelReturn() {
        gameObject.SetActive(false);
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag1);
        UIManager.Self.SelectCapterPanelScript.SetCheckShowCoinAdd();
    }
    /// <summary>
    /// The title enum is set before SetShowWeapon because SetShowWeapon picks which list to
    /// highlight from it. The shop tab passes -1 to ChangeWeaponModel and leaves both lists as they
    /// were.
    /// </summary>
    public void SetUiTitleItem(int itemI) {
        switch (itemI) {
            case 0:
                CurBagPanelTitleEnum = BagPanelTitleEnum.Gun;
                SetShowWeapon(DataManager.Self.SaveEquipGunI);
                break;
            case 1:
                CurBagPanelTitleEnum = BagPanelTitleEnum.BeatArm;
                SetShowWeapon(DataManager.Self.SaveEquipBeatArmI);
                UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag1);
                break;
            case 2:
                CurBagPanelTitleEnum = BagPanelTitleEnum.Shop;
                PlayerModelScript.ChangeWeaponModel(-1);
                break;
        }
        // Exactly one tab shows its selected image and its list; every other tab shows its
        // clickable button and hides its list.
        for (int i = 0; i < TitleItems.Length; i++) {
            if (i == itemI) {
                TitleItems[i].SwitchObjs[0].SetActive(false);
                TitleItems[i].SwitchObjs[1].SetActive(true);
                TitleItems[i].ListObj.SetActive(true);
            } else {
                TitleItems[i].SwitchObjs[0].SetActive(true);
                TitleItems[i].SwitchObjs[1].SetActive(false);
                TitleItems[i].ListObj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The same index goes to the model and to the list that matches the current tab; with the Shop
    /// tab only the model changes.
    /// </summary>
    void SetShowWeapon(int itemI) {//这个函数是用于设置展示武器的
        PlayerModelScript.ChangeWeaponModel(itemI);
        switch (CurBagPanelTitleEnum) {
            case BagPanelTitleEnum.Gun:
                for (int i=0;i<GunLists.Length;i++) {
                    if (i==itemI) {
                        GunLists[i].BgOnObj.SetActive(true);
                        GunLists[i].BgOffObj.SetActive(false);
                    } else {
                        GunLists[i].BgOnObj.SetActive(false);
                        GunLists[i].BgOffObj.SetActive(true);
                    }
                }
                break;
            case BagPanelTitleEnum.BeatArm:
                for (int i = 0; i < BeatArmLists.Length; i++) {
                    if (i == itemI) {
                        BeatArmLists[i].BgOnObj.SetActive(true);
                        BeatArmLists[i].BgOffObj.SetActive(false);
                    } else {
                        BeatArmLists[i].BgOnObj.SetActive(false);
                        BeatArmLists[i].BgOffObj.SetActive(true);
                    }
                }
                break;
        }        
    }
    void SetEquipBeatArm(int itemI) {
        // Clears the equipped marker of the old index before saving the new one; reversing the
        // order would clear the new row instead.
        BeatArmLists[DataManager.Self.SaveEquipBeatArmI].EquipOnObj.SetActive(false);
        BeatArmLists[DataManager.Self.SaveEquipBeatArmI].EquipOffBtn.gameObject.SetActive(true);
        DataManager.Self.SaveEquipBeatArmI = itemI;
        BeatArmLists[DataManager.Self.SaveEquipBeatArmI].EquipOnObj.SetActive(true);
        BeatArmLists[DataManager.Self.SaveEquipBeatArmI].EquipOffBtn.gameObject.SetActive(false);
        // The preview changes only when the beat arm tab is open, so equipping from another tab
        // leaves the shown model unchanged.
        if (CurBagPanelTitleEnum == BagPanelTitleEnum.BeatArm)
            SetShowWeapon(itemI);
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag1);
    }
    public void SetEquipGun(int itemI) {
        GunLists[DataManager.Self.SaveEquipGunI].EquipOnObj.SetActive(false);
        GunLists[DataManager.Self.SaveEquipGunI].EquipOffBtn.gameObject.SetActive(true);
        DataManager.Self.SaveEquipGunI = itemI;
        GunLists[DataManager.Self.SaveEquipGunI].EquipOnObj.SetActive(true);
        GunLists[DataManager.Self.SaveEquipGunI].EquipOffBtn.gameObject.SetActive(false);
        // Player.Self exists only during a level, so outside play only the saved index changes.
        if (Player.Self) {
            Player.Self.ChangeGunInGame(itemI, false);
        }
        if (CurBagPanelTitleEnum== BagPanelTitleEnum.Gun)
            SetShowWeapon(itemI);
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag);
    }
    void SetWeaponAttribute(int itemI) {
        SetShowWeapon(itemI);
        // ShowI is assigned before the panel is activated, so it is already set when the panel
        // becomes active.
        UIManager.Self.WeaponUpPanelScript.ShowI = itemI;
        UIManager.Self.WeaponUpPanelScript.gameObject.SetActive(true);
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag);
    }
    #endregion
    #region
    /// <summary>
    /// Scans shop slots 1 to 4 in order and returns 10 + (slot - 1) for the first pack whose
    /// GainNum covers the shortfall. Example: a shortfall of 300 with slot 1 giving 200 and slot 2
    /// giving 500 returns 11. When no pack is large enough it returns 13, the index of slot 4.
    /// </summary>
    public int GetPayCoinIndex(int lackCoinNum) {//缺少金币的数量，通过判断缺少金币的数量返回购买金币的索引
        for (int i = 1; i <= 4; i++) {//充钱跳过0元的
            if (lackCoinNum <= ShopItems[i].GainNum) {
                return 10 + (i - 1);
            }
        }
        print("找不到");
        return 13;//全部遍历后还没有找到足够多的金币可充值，购买通过货币
    }
    /// <summary>
    /// Inverse of GetPayCoinIndex: payment indices 10 to 13 credit ShopItems[1] to ShopItems[4];
    /// any other index adds nothing.
    /// </summary>
    public void SetAddCoinWithPay(int payI) {//通过索引购买金币
        if (payI == 10) {
            DataManager.Self.SaveCoin += ShopItems[1].GainNum;
        } else if (payI == 11) {
            DataManager.Self.SaveCoin += ShopItems[2].GainNum;
        } else if (payI == 12) {
            DataManager.Self.SaveCoin += ShopItems[3].GainNum;
        } else if (payI == 13) {
            DataManager.Self.SaveCoin += ShopItems[4].GainNum;
        }
    }
    #endregion
    /// <summary>
    /// Shop slot i is bought with payment index 9 + i, so slots 1 to 4 share indices 10 to 13 with
    /// the coin packs used in SetBuyGun.
    /// </summary>
    public void SetBuyShopItem(int itemI) {
        switch (itemI) {
            case 0:
                Payment.Self.SetBuy(9, PayBuyShop, 0);
                break;
            case 1:
                Payment.Self.SetBuy(10, PayBuyShop, 1);
                break;
            case 2:
                Payment.Self.SetBuy(11, PayBuyShop, 2);
                break;
            case 3:
                Payment.Self.SetBuy(12, PayBuyShop, 3);
                break;
            case 4:
                Payment.Self.SetBuy(13, PayBuyShop, 4);
                break;
        }
    }
    void PayBuyShop(PayParameterClass payFunctionParameter) {
        if (payFunctionParameter.IsPay) {
            // FunctionI is the shop slot passed to SetBuy, and its type decides whether shields or
            // coins are credited.
            if (ShopItems[payFunctionParameter.FunctionI].ShopItemType == ShopItemEnum.Shiled) {
                DataManager.Self.SaveShieldNum += ShopItems[payFunctionParameter.FunctionI].GainNum;
            } else if (ShopItems[payFunctionParameter.FunctionI].ShopItemType == ShopItemEnum.Coin) {
                DataManager.Self.SaveCoin += ShopItems[payFunctionParameter.FunctionI].GainNum;
            }
        }
        // The time scale is restored to 1 whether or not the payment succeeded, but only when the
        // game is not paused and a Player exists that is not celebrating.
        if (!DataManager.IsGamePause) {
            if (Player.Self) {
                if (!Player.Self.IsCelebrate) {
                    Time.timeScale = 1;
                }
            }
        }
    }
    #region
    public void SetStartTeachBag1() {
        // Starts the drag hint only if it has not been saved as taught and the teach panel does
        // not report it as a repeat; only then is the Update countdown armed.
        if (!DataManager.Self.SaveIsTeachBag1) {
            if (!UIManager.Self.TeachPanelScropt.CheckRepeat(TeachTypeEnum.Bag1)) {
                UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.Bag1);
                IsTeachDragList = true;
            }
        }
    }
    /// <summary>
    /// Owned guns show the attribute button plus either the equipped marker or the equip button.
    /// Unowned guns show only the buy button, priced in 元 when IsRmb is set and in 金币 otherwise.
    /// </summary>
    public void SetUiButton() {
        for (int i=0;i<GunLists.Length;i++) {
            if (DataManager.Self.SaveIsGainGuns[i]) {
                GunLists[i].BuyBtn.gameObject.SetActive(false);
                GunLists[i].AttributeBtn.gameObject.SetActive(true);
                if (DataManager.Self.SaveEquipGunI==i) {
                    GunLists[i].EquipOnObj.SetActive(true);
                    GunLists[i].EquipOffBtn.gameObject.SetActive(false);
                } else {
                    GunLists[i].EquipOnObj.SetActive(false);
                    GunLists[i].EquipOffBtn.gameObject.SetActive(true);
                }                
            } else {
                if (GunItems[i].IsRmb) {
                    GunLists[i].BuyBtn.transform.Find("BuyGunText").GetComponent<Text>().text = GunItems[i].PriceNum + "元";
                } else {
                    GunLists[i].BuyBtn.transform.Find("BuyGunText").GetComponent<Text>().text = GunItems[i].PriceNum + "金币";
                }
                GunLists[i].BuyBtn.gameObject.SetActive(true);
                GunLists[i].AttributeBtn.gameObject.SetActive(false);
                GunLists[i].EquipOnObj.SetActive(false);
                GunLists[i].EquipOffBtn.gameObject.SetActive(false);
            }
        }
        for (int i=0;i<BeatArmLists.Length;i++) {
            // Beat arms cannot be bought here; an unowned one shows its unlock day, taken from
            // BeatArmGainWithSaveMainCapter.
            if (DataManager.Self.SaveIsGainBeatArms[i]) {
                BeatArmLists[i].GainText.gameObject.SetActive(false);
                BeatArmLists[i].AttributeBtn.gameObject.SetActive(true);
                if (DataManager.Self.SaveEquipBeatArmI == i) {
                    BeatArmLists[i].EquipOnObj.SetActive(true);
                    BeatArmLists[i].EquipOffBtn.gameObject.SetActive(false);
                } else {
                    BeatArmLists[i].EquipOnObj.SetActive(false);
                    BeatArmLists[i].EquipOffBtn.gameObject.SetActive(true);
                }
            } else {
                BeatArmLists[i].GainText.text = "第" + DataManager.Self.BeatArmGainWithSaveMainCapter[i] + "天解锁";
                BeatArmLists[i].AttributeBtn.gameObject.SetActive(false);
                BeatArmLists[i].EquipOnObj.SetActive(false);
                BeatArmLists[i].EquipOffBtn.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// UI界面根据武器等级显示
    /// </summary>
    public void SetUiStar() {
        for (int i=0;i<GunLists.Length;i++) {
            for (int j=0;j<GunLists[i].StarObjs.Length;j++) {
                // A level of L lights the first L stars. Example: level 3 turns on stars 0, 1 and
                // 2 and turns off stars 3 and 4; a level above 5 lights all five.
                if (DataManager.Self.SaveGunLevels[i] > j) {
                    GunLists[i].StarObjs[j].SetActive(true);
                } else {
                    GunLists[i].StarObjs[j].SetActive(false);
                }
            }
        }
        for (int i=0;i<BeatArmLists.Length;i++) {
            for (int j=0;j<BeatArmLists[i].StarObjs.Length;j++) {
                if (DataManager.Self.SaveBeatArmLevels[i] > j) {
                    BeatArmLists[i].StarObjs[j].SetActive(true);
                } else {
                    BeatArmLists[i].StarObjs[j].SetActive(false);
                }
            }
        }
    }

    void SetShowGiftPanel() {
        UIManager.Self.GiftPlaneObj.SetActive(true);
    }
}
